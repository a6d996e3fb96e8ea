/*
 * Handles the per-row group-value ComboBox in the header configuration grid, from loading the row
 * through to feeding the row's Default Value combo. On load, the handler uses the row's TypeId and
 * ConfigTypeId to decide whether the combo or its sibling text box is shown and whether the combo
 * is enabled. It also fills HeaderAccountGroupsList, the row's choice list. MouseEnter stores the
 * current SelectedIndex in the shared field index, and LostFocus may restore it. LostFocus also
 * refreshes the list for three row types and sets GroupMstList, which PreviewTextInput then passes
 * to the typing handlers. SelectionChanged builds allMastersList and pushes it into the same row's
 * Default Value combo, which it finds with the grid's container generator and GetVisualChild.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Tools
{
    public partial class TransactionConfigurationNewUC : UserControl
    {
        #region NGRadioButton - Account Group Single Selection

        /// <summary>
        /// Runs once per loaded combo. The row data comes from the combo's DataContext, and the
        /// text box is looked up by name from the combo's parent panel. The steps run in order:
        /// visibility first, then the text box is hidden, then the choice list is filled, then
        /// ItemsSource is bound, and enabling comes last.
        /// </summary>
        private void newdgCACBGroupValue_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var cboGrp = sender as ComboBox;
                if (cboGrp != null)
                {
                    var bd = cboGrp.Parent as StackPanel;
                    if (bd != null)
                    {
                        // txtbox is a shared field, so after several rows load it refers to the
                        // text box found for the most recently loaded row.
                        txtbox = bd.FindName("newtxtConfigGroupValue") as CustomTextBox;
                        txtbox.LostFocus += txtbox_LostFocus;
                        var data = cboGrp.DataContext as TransactionConfigurationBodyData;
                        if (data != null)
                        {
                            // A TypeId of 0 ends the work here: the combo is collapsed and the
                            // text box is disabled. No list is filled, ItemsSource is not set and
                            // IsEnabled of the combo is left untouched.
                            if (data.TypeId == 0)
                            {
                                cboGrp.Visibility = System.Windows.Visibility.Collapsed;
                                txtbox.IsEnabled = false;
                            }
                            else
                            {
                                // Visibility rule. Each id in this list shows the combo, except
                                // TypeId 11 together with ConfigTypeId 10. For example, TypeId 11
                                // with ConfigTypeId 10 collapses the combo, while TypeId 11 with
                                // any other ConfigTypeId shows it. Ids that are not listed but lie
                                // above BaseProductGroup are shown, unless they are one of the
                                // three excluded groups. Every other id is collapsed.
                                if (data.TypeId.Equals((int)MstTypeId.ManufacturerGroup) || (data.TypeId > 1000 && data.TypeId < 1100) || data.TypeId.Equals(24) || data.TypeId.Equals(23) || data.TypeId.Equals(22) || data.TypeId.Equals(5) || data.TypeId.Equals(11) || data.TypeId.Equals(2) || data.TypeId.Equals(1) || data.TypeId.Equals((int)MstTypeId.ProductsAccountsSpecialGroup) || data.TypeId.Equals((int)MstTypeId.BrandGroup))
                                {
                                    if (data.TypeId.Equals(11)&&data.ConfigTypeId == 10)
                                    {
                                        cboGrp.Visibility = System.Windows.Visibility.Collapsed;
                                    }
                                    else
                                    {
                                        cboGrp.Visibility = System.Windows.Visibility.Visible;
                                    }
                                }
                                else if (data.TypeId > Convert.ToInt32(MstTypeId.BaseProductGroup) && data.TypeId != Convert.ToInt32(MstTypeId.ManufacturerGroup) && data.TypeId != Convert.ToInt32(MstTypeId.OpeningClosingStockAccountsGroup) && (data.TypeId != Convert.ToInt32(MstTypeId.BankODAccountsGroup)))
                                {
                                    cboGrp.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    cboGrp.Visibility = System.Windows.Visibility.Collapsed;
                                }
                                // For any non-zero TypeId the text box is hidden, whether or not
                                // the combo itself ended up visible.
                                txtbox.Visibility = System.Windows.Visibility.Collapsed;

                                
                                var groupTypelist = new List<CommonMstData>();

                                // When the row already has a group (Id greater than 0), only the
                                // local list receives it. HeaderAccountGroupsList is left
                                // unchanged, so the combo is bound to whatever that list already
                                // holds.
                                if (data.GroupMst.Id > 0)
                                    groupTypelist.Add(data.GroupMst);
                                else
                                {
                                    // The two branches below pick their source in the same way.
                                    // The difference is that this branch marks entries that were
                                    // already selected in the header, while the other branch
                                    // leaves Selected unset and also handles TypeId 32.
                                    if (data.HeaderSelectedAccountGroupsList.Count > 0)
                                    {
                                        foreach (var item in data.HeaderSelectedAccountGroupsList)
                                        {
                                            // The ids of the header's preselected groups are
                                            // appended to the shared checkedGroupList before the
                                            // choices are loaded.
                                            checkedGroupList.Add(item.Id);
                                        }

                                        // The first matching branch decides the source. Fixed ids
                                        // pass a MstTypeGroup key, for example TypeId 2 passes
                                        // PartiesGroup. Ids strictly between 1000 and 1100, and
                                        // the three named enum ids, pass TypeId itself. If no
                                        // branch matches, groupTypelist stays empty and the header
                                        // list ends up empty after it is cleared.
                                        if (data.TypeId == 1)
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase((new MstTypeGroup().AccountsGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId == 2)
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    (new MstTypeGroup().PartiesGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId == 11)
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    (new MstTypeGroup().IncomesAccountsGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(23))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().SupplierAccountsWithCashBankODAccounts), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(22))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().CustomerAccountsWithCashBankODAccounts), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(5))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().PartiesGroupWithCashBankODAccounts), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(24))
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    (new MstTypeGroup().BankODAssetsAccountsGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId > 1000 && data.TypeId < 1100)
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals((int)MstTypeId.ManufacturerGroup))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals((int)MstTypeId.ProductsAccountsSpecialGroup))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals((int)MstTypeId.BrandGroup))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId > Convert.ToInt32(MstTypeId.BaseProductGroup) && data.TypeId != Convert.ToInt32(MstTypeId.ManufacturerGroup) && data.TypeId != Convert.ToInt32(MstTypeId.OpeningClosingStockAccountsGroup) && (data.TypeId != Convert.ToInt32(MstTypeId.BankODAccountsGroup)))
                                        {
                                            groupTypelist = lh.GetGroupCommonMstDataList(data.TypeId);
                                        }

                                        // The list is cleared before it is refilled, so loading
                                        // the row again does not duplicate choices. The LostFocus
                                        // handler below also clears before adding.
                                        data.HeaderAccountGroupsList.Clear();
                                        foreach (var cmdata in groupTypelist)
                                        {
                                            var grpData = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                            // An entry is marked Selected when its Id appears in
                                            // HeaderSelectedAccountGroupsList. For example, with
                                            // selected ids {4, 9} and loaded ids 3, 4 and 5, only
                                            // 4 is marked. Id 9 is not added, because only loaded
                                            // entries become choices.
                                            var filteredList = data.HeaderSelectedAccountGroupsList.Where(x => x.Id.Equals(cmdata.Id)).ToList();
                                            if (filteredList != null && filteredList.Count > 0)
                                            {
                                                grpData.Selected = true;
                                            }

                                            data.HeaderAccountGroupsList.Add(grpData);
                                        }
                                    }
                                    else
                                    {
                                        // This is the same source choice as above, plus TypeId 32,
                                        // which maps to PurchaseAccountsWithInventoryGroup.
                                        // Selected is not set on the entries built in this branch.
                                        if (data.TypeId == 1)
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase((new MstTypeGroup().AccountsGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId == 2)
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    (new MstTypeGroup().PartiesGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId == 11)
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    (new MstTypeGroup().IncomesAccountsGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(24))
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    (new MstTypeGroup().BankODAssetsAccountsGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(23))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().SupplierAccountsWithCashBankODAccounts), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(22))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().CustomerAccountsWithCashBankODAccounts), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(5))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().PartiesGroupWithCashBankODAccounts), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals(32))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(
                                                (new MstTypeGroup().PurchaseAccountsWithInventoryGroup), MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId > 1000 && data.TypeId < 1100)
                                        {
                                            groupTypelist =
                                                lh.GetTop50MastersFromDataBase(
                                                    data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals((int)MstTypeId.ManufacturerGroup))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals((int)MstTypeId.ProductsAccountsSpecialGroup))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId.Equals((int)MstTypeId.BrandGroup))
                                        {
                                            groupTypelist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.CBOTemplates);
                                        }
                                        else if (data.TypeId > Convert.ToInt32(MstTypeId.BaseProductGroup) && data.TypeId != Convert.ToInt32(MstTypeId.ManufacturerGroup) && data.TypeId != Convert.ToInt32(MstTypeId.OpeningClosingStockAccountsGroup) && (data.TypeId != Convert.ToInt32(MstTypeId.BankODAccountsGroup)))
                                        {
                                            groupTypelist = lh.GetGroupCommonMstDataList(data.TypeId);
                                        }

                                        // The list is cleared first so that loading the row again
                                        // does not add the choices twice.
                                        data.HeaderAccountGroupsList.Clear();
                                        foreach (var cmdata in groupTypelist)
                                        {
                                            var grpData = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                            data.HeaderAccountGroupsList.Add(grpData);
                                        }
                                    }
                                }
                                // The combo is bound to the row's own HeaderAccountGroupsList
                                // object, so the LostFocus handler refills that same collection.
                                cboGrp.ItemsSource = data.HeaderAccountGroupsList;

                                // Disables the combo for MAIN, SQL and GENERATE rows, and for
                                // CONDITIONAL rows unless the type is ManufacturerGroup. For
                                // example, a CONDITIONAL row with ManufacturerGroup stays enabled.
                                // The combo is never re-enabled here.
                                if (data.ConfigTypeId == (int)ConfigType.MAIN || (data.ConfigTypeId == (int)ConfigType.CONDITIONAL && (data.TypeId != (int)MstTypeId.ManufacturerGroup)) || data.ConfigTypeId == (int)ConfigType.SQL || data.ConfigTypeId == (int)ConfigType.GENERATE)
                                {
                                    cboGrp.IsEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the load is caught, and its message is handed to MessageBox
                // with MessageType.Error without being rethrown. The combo keeps whatever state it
                // had reached before the failure.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion NGRadioButton - Account Group Single Selection

        #region NGRadioButton - CustomerAccounts/CB Combo MouseEnter & LostFocus

        /// <summary>
        /// Stores the selection that was current as the pointer entered, so that LostFocus can put
        /// it back when it rejects an empty value.
        /// </summary>
        private void newdgCACBGroupValue_MouseEnter(System.Object sender, System.Windows.Input.MouseEventArgs e)
        {
            index = (sender as ComboBox).SelectedIndex;
        }

        /// <summary>
        /// Refreshes the choices only for the cash-accounts group type and for TypeId 2 and 11,
        /// each with MasterType.DataGrids rather than the CBOTemplates used on load. In every one
        /// of these cases, GroupMstList is set to the raw list that PreviewTextInput later
        /// receives.
        /// </summary>
        private void newdgCACBGroupValue_LostFocus(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            var cboGrp = sender as ComboBox;
            if (cboGrp != null)
            {
                var data = cboGrp.DataContext as TransactionConfigurationBodyData;
                if (data != null)
                {
                    if (data.TypeId == Convert.ToInt32(MstTypeId.CashAccountsGroup))
                    {
                        var dummyList = new List<CommonMstData>();
                        // An existing group is kept as the only entry. Otherwise the header list
                        // is cleared and refilled with the top 50 cash account groups.
                        if (data.GroupMst.Id > 0)
                            dummyList.Add(data.GroupMst);
                        else
                        {
                            dummyList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.DataGrids);
                            data.HeaderAccountGroupsList.Clear();
                            foreach (var cmdata in dummyList)
                            {
                                var grpData = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                data.HeaderAccountGroupsList.Add(grpData);
                            }
                        }

                        cboGrp.ItemsSource = data.HeaderAccountGroupsList;
                        // When the row already has a group, GroupMstList becomes a one-entry list,
                        // while HeaderAccountGroupsList keeps its earlier contents.
                        data.GroupMstList = dummyList;
                    }
                    else if (data.TypeId == 2)
                    {
                        // Same pattern for TypeId 2, using the PartiesGroup key.
                        var dummyList = new List<CommonMstData>();
                        if (data.GroupMst.Id > 0)
                            dummyList.Add(data.GroupMst);
                        else
                        {
                            dummyList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.DataGrids);
                            data.HeaderAccountGroupsList.Clear();
                            foreach (var cmdata in dummyList)
                            {
                                var grpData = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                data.HeaderAccountGroupsList.Add(grpData);
                            }
                        }

                        cboGrp.ItemsSource = data.HeaderAccountGroupsList;
                        data.GroupMstList = dummyList;
                    }
                    else if (data.TypeId == 11)
                    {
                        // Same pattern for TypeId 11, using the IncomesAccountsGroup key.
                        var dummyList = new List<CommonMstData>();
                        if (data.GroupMst.Id > 0)
                            dummyList.Add(data.GroupMst);
                        else
                        {
                            dummyList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.DataGrids);
                            data.HeaderAccountGroupsList.Clear();
                            foreach (var cmdata in dummyList)
                            {
                                var grpData = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                data.HeaderAccountGroupsList.Add(grpData);
                            }
                        }

                        cboGrp.ItemsSource = data.HeaderAccountGroupsList;
                        data.GroupMstList = dummyList;
                    }
                }

                //If Required or Hidden or ReadOnly Uncheck and Value is Blank Show Error
                if (data != null && data.IsRequired && ((data.IsHidden || data.IsReadOnly) && ((sender as ComboBox).SelectedIndex == -1)))
                {
                    (sender as ComboBox).SelectedIndex = index;
                    // This runs after any refresh above. For a required row that is hidden or
                    // read-only and has no selection, the index saved on MouseEnter is restored
                    // before the message is shown. For example, with index 2 and SelectedIndex -1,
                    // the combo returns to item 2.
                    msh.MessageBox(MessageType.Error, "Please Uncheck Required or Hidden / Read Only.");
                }
            }
        }

        #endregion NGRadioButton - CustomerAccounts/CB Combo MouseEnter & LostFocus

        #region NGRadioButton - CustomerAccounts/CB Combo PreviewTextInput

        /// <summary>
        /// Forwards typed text only for TypeIds below BaseProductGroup. Both helpers receive
        /// GroupMstList, so their choices depend on what the last LostFocus stored.
        /// </summary>
        private void newdgCACBGroupValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var cboGrp = sender as ComboBox;
            if (cboGrp != null)
            {
                var data = cboGrp.DataContext as TransactionConfigurationBodyData;
                if (data != null)
                {
                    if (data.TypeId < Convert.ToInt32(MstTypeId.BaseProductGroup))
                    {
                        // default(MstTypeId) is the enum's zero value. If no enum member equals
                        // TypeId, that zero value is what gets passed on.
                        MstTypeId masterType = default(MstTypeId);
                        foreach (MstTypeId mastertyptestid in Enum.GetValues(typeof(MstTypeId)))
                        {
                            if (Convert.ToInt32(mastertyptestid) == data.TypeId)
                            { masterType = mastertyptestid; break; }
                        }

                        // The cash-accounts group type goes to the general combo helper with its
                        // MstTypeGroup key. Every other type below BaseProductGroup goes to the
                        // customer-accounts helper with the enum member resolved above.
                        if (data.TypeId == Convert.ToInt32(MstTypeId.CashAccountsGroup))
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, data.GroupMstList, MasterType.DataGrids);
                        }
                        else
                        {
                            ch.CustomerAccountsCommonMstFields_PreviewTextInput(cboGrp, e, data.GroupMstList, masterType);
                        }
                    }
                }
            }
        }

        #endregion NGRadioButton - CustomerAccounts/CB Combo PreviewTextInput

        #region NWRadioButton - Default Value ComboBox Selection Change

        /// <summary>
        /// Works out the masters list for the row and hands it to the same row's Default Value
        /// combo. allMastersList is a shared field that ends up holding the list that was pushed.
        /// </summary>
        private void newdgCACBGroupValue_SelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var cboGrp = sender as ComboBox;
            var data = cboGrp.DataContext as TransactionConfigurationBodyData;
            if (data != null)
            {
                if (data.TypeId == Convert.ToInt32(MstTypeId.CashAccountsGroup))
                {
                    // If the lookup returns null or an empty list, CommonMstList keeps its old
                    // value, but allMastersList still holds that result, and that is what the
                    // Default Value combo receives below.
                    if (data.GroupMst != null && data.GroupMst.Id > 0)
                    {
                        allMastersList = new List<CommonMstData>();
                        allMastersList = ch.GetAllMastersBasedonGroupId(data.GroupMst.Id);
                        if (allMastersList != null && allMastersList.Count > 0)
                        {
                            data.CommonMstList = null;
                            data.CommonMstList= new List<CommonMstData>();
                            data.CommonMstList = allMastersList;


                        }
                    }
                    else
                    {
                        // When the cash-accounts row has no group, TypeId itself is passed with
                        // MasterType.ComboBoxes, and the result replaces CommonMstList even if it
                        // is empty.
                        allMastersList = new List<CommonMstData>();
                        allMastersList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.ComboBoxes);
                        data.CommonMstList = allMastersList;
                    }
                }
                else
                {
                    allMastersList = data.CommonMstList;
                }
                // For row types other than cash accounts, the Default Value combo below receives
                // the row's own CommonMstList.
                int i = screenConfigHeaderDataSource.IndexOf(data);
                // With row virtualization, ContainerFromIndex returns null for rows that have not
                // been generated yet. Updating the layout and scrolling the row into view forces
                // the row to be generated so that the second lookup can find it.
                var row = (DataGridRow)dgHeaderConfig.ItemContainerGenerator.ContainerFromIndex(i);
                if (row == null)
                {
                    dgHeaderConfig.UpdateLayout();
                    dgHeaderConfig.ScrollIntoView(dgHeaderConfig.Items[i]);
                    row = (DataGridRow)dgHeaderConfig.ItemContainerGenerator.ContainerFromIndex(i);
                }
                if (row != null)
                {
                    // The cells presenter may not be built yet even when the row exists, so the
                    // grid scrolls to the row's first column and searches again.
                    var cellspresenter = GetVisualChild<DataGridCellsPresenter>(row);
                    if (cellspresenter == null)
                    {
                        dgHeaderConfig.ScrollIntoView(i, dgHeaderConfig.Columns[0]);
                        cellspresenter = GetVisualChild<DataGridCellsPresenter>(row);
                    }
                    if (cellspresenter != null)
                    {
                        // Visits every column index from 0 to Count minus 1. Cells that have not
                        // been generated come back null and are skipped.
                        for (int j = 0, j1 = dgHeaderConfig.Columns.Count(); j <= (j1 - 1); j++)
                        {
                            var cell = (DataGridCell)cellspresenter.ItemContainerGenerator.ContainerFromIndex(j);
                            if (cell != null)
                            {
                                // The target column is matched by its header text, so renaming the
                                // "Default Value" header would stop this update.
                                if (cell.Column.Header.Equals("Default Value"))
                                {
                                    // The first ComboBox found inside the cell is the one updated.
                                    var dgInvDueDate = GetVisualChild<ComboBox>(cell);
                                    if (dgInvDueDate != null)
                                    {
                                        // Setting ItemsSource to null first makes the combo
                                        // rebuild its items even when allMastersList is the same
                                        // list instance it already shows, such as the row's
                                        // CommonMstList.
                                        dgInvDueDate.ItemsSource = null;
                                        dgInvDueDate.ItemsSource = allMastersList;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Searches depth-first and returns the first descendant of type T, or null if there is
        /// none. Each child is tested, then searched through before its next sibling is tried. For
        /// example, with children A, whose own child B is a T, and C, which is also a T, the result
        /// is B.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        #endregion NWRadioButton - Default Value ComboBox Selection Change
    }
}
