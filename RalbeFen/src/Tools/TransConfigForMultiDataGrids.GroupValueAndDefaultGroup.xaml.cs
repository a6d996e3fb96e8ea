/*
 * Drives the group-value combo boxes and the default-group check boxes in the header configuration
 * grid of this partial UserControl. When a group combo loads, the row's TypeId decides whether the
 * combo is shown and which lookup on lh fills the row's HeaderAccountGroupsList. Groups already
 * saved in HeaderSelectedAccountGroupsList come back ticked and are copied into the shared
 * checkedGroupList. Ticking or clearing a group check box edits checkedGroupList and rebuilds the
 * shared allMastersList, which SelectionChanged then pushes into the "Default Value" combo of the
 * same row in dgHeaderConfig. MouseEnter and LostFocus share the index field, so the index
 * recorded on hover is the one restored on focus loss.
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
using FenlaTra;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        #region Header Configuration methods

        /// <summary>
        /// Runs each time a group combo is realised. It sets visibility, fills and binds the row's
        /// group list, and locks the combo for some ConfigTypeId values. Any exception raised on
        /// the way is shown as an error message rather than thrown.
        /// </summary>
        private void newdgCACBGroupValue_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    StackPanel sp = comboBox.Parent as StackPanel;
                    if (sp != null)
                    {
                        // The sibling text box is found by name inside the combo's own StackPanel
                        // and kept in the shared txtbox field, so that field holds the text box of
                        // whichever row loaded last.
                        txtbox = sp.FindName("newtxtConfigGroupValue") as CustomTextBox;
                        txtbox.LostFocus += txtbox_LostFocus;
                        TransactionConfigurationBodyData selectedrow = comboBox.DataContext as TransactionConfigurationBodyData;
                        if (selectedrow != null)
                        {
                            // A row with TypeId 0 hides the combo and disables the text box, and
                            // nothing further is done, so its ItemsSource is not set.
                            if (selectedrow.TypeId == 0)
                            {
                                comboBox.Visibility = Visibility.Collapsed;
                                txtbox.IsEnabled = false;
                            }
                            else
                            {
                                // These TypeIds, and every id from 1001 to 1099, show the combo.
                                // They match the ids the lookup chains below handle with an
                                // ACLOV-based top-50 query. A TypeId outside this list, such as
                                // 32, is left to the Brand comparison in the next branch.
                                if (selectedrow.TypeId.Equals(1119) || (selectedrow.TypeId > 1000 && selectedrow.TypeId < 1100) || selectedrow.TypeId.Equals(24) || selectedrow.TypeId.Equals(23) || selectedrow.TypeId.Equals(22) || selectedrow.TypeId.Equals(5)
                                    || selectedrow.TypeId.Equals(11) || selectedrow.TypeId.Equals(2) || selectedrow.TypeId.Equals(1) || selectedrow.TypeId.Equals(Convert.ToInt32(MstTypeId.Items)) || selectedrow.TypeId.Equals(Convert.ToInt32(MstTypeId.ChequeBook)))
                                {
                                    // A row with TypeId 11 and ConfigTypeId 10 hides the combo,
                                    // but its group list is still built and bound below.
                                    if (selectedrow.TypeId.Equals(11) && selectedrow.ConfigTypeId == 10)
                                    {
                                        comboBox.Visibility = Visibility.Collapsed;
                                    }
                                    else
                                    {
                                        comboBox.Visibility = Visibility.Visible;
                                    }
                                }
                                else if (selectedrow.TypeId > Convert.ToInt32(MstTypeId.Brand) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.CurrencyVoucherType) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.CashTransferMethods) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.DiscountType))
                                {
                                    comboBox.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    comboBox.Visibility = Visibility.Collapsed;
                                }


                                // The text box is hidden for every nonzero TypeId, whether or not
                                // the combo is shown.
                                txtbox.Visibility = Visibility.Collapsed;
                                List<CommonMstData> groupmst = new List<CommonMstData>();
                                // When the row already has a fixed group (Id > 0), the branch that
                                // rebuilds HeaderAccountGroupsList is skipped, so the combo binds
                                // to whatever list the row already holds.
                                if (selectedrow.GroupMst.Id > 0)
                                    groupmst.Add(selectedrow.GroupMst);
                                else
                                {
                                    // Saved selections come first. Their ids are added to
                                    // checkedGroupList only if not already there, so reloading a
                                    // row does not add them twice, and the check box handlers then
                                    // filter masters by them.
                                    if (selectedrow.HeaderSelectedAccountGroupsList.Count > 0)
                                    {
                                        foreach (var headerSelAccountGroup in selectedrow.HeaderSelectedAccountGroupsList)
                                        {
                                            if (!checkedGroupList.Contains(headerSelAccountGroup.Id))
                                                checkedGroupList.Add(headerSelAccountGroup.Id);
                                        }

                                        // Picks the group lookup by TypeId. A TypeId that matches
                                        // no branch leaves groupmst empty, so the Clear below
                                        // leaves the combo with no entries.
                                        if (selectedrow.TypeId == 1)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId == 2)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId == 11)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(23))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(22))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(5))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(24))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId > 1000 && selectedrow.TypeId < 1100)
                                        {
                                            // For the 1001 to 1099 range, and for 1119, Items and
                                            // ChequeBook, the TypeId itself is passed instead of a
                                            // group set.
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(1119))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(Convert.ToInt32(MstTypeId.Items)))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(Convert.ToInt32(MstTypeId.ChequeBook)))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId > Convert.ToInt32(MstTypeId.Brand) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.CurrencyVoucherType) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.CashTransferMethods) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.DiscountType))
                                        {
                                            groupmst = lh.GetGroupCommonMstDataList(selectedrow.TypeId);
                                        }

                                        // The list is cleared before refilling, so a repeated
                                        // Loaded event rebuilds it rather than appending
                                        // duplicates.
                                        selectedrow.HeaderAccountGroupsList.Clear();
                                        foreach (CommonMstData cmdata in groupmst)
                                        {
                                            SectionSelectionCommonMstData accountGroups = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);

                                            // A loaded group comes up ticked when its id is among
                                            // the saved selections. For example, with saved ids
                                            // [7] and loaded groups 3, 7 and 9, only 7 is marked
                                            // Selected.
                                            List<SectionSelectionCommonMstData> contains = selectedrow.HeaderSelectedAccountGroupsList.Where(x => x.Id.Equals(cmdata.Id)).ToList();
                                            if (contains != null && contains.Count > 0)
                                            {
                                                accountGroups.Selected = true;
                                            }
                                            selectedrow.HeaderAccountGroupsList.Add(accountGroups);
                                        }
                                    }
                                    else
                                    {
                                        // With no saved selections the same lookup chain runs,
                                        // with one extra branch for TypeId 32, and every entry
                                        // starts unticked. The branch order differs from the chain
                                        // above, but each branch tests a distinct value, so the
                                        // result is the same.
                                        if (selectedrow.TypeId == 1)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId == 2)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId == 11)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(24))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(23))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(22))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(5))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(32))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId > 1000 && selectedrow.TypeId < 1100)
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(1119))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(Convert.ToInt32(MstTypeId.Items)))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId.Equals(Convert.ToInt32(MstTypeId.ChequeBook)))
                                        {
                                            groupmst = lh.GetTop50MastersFromDataBase(selectedrow.TypeId, MasterType.ACLOVbased);
                                        }
                                        else if (selectedrow.TypeId > Convert.ToInt32(MstTypeId.Brand) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.CurrencyVoucherType) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.CashTransferMethods) && selectedrow.TypeId != Convert.ToInt32(MstTypeId.DiscountType))
                                        {
                                            groupmst = lh.GetGroupCommonMstDataList(selectedrow.TypeId);
                                        }
                                        selectedrow.HeaderAccountGroupsList.Clear();
                                        foreach (CommonMstData cmdata in groupmst)
                                        {
                                            SectionSelectionCommonMstData accountGroups = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                            selectedrow.HeaderAccountGroupsList.Add(accountGroups);
                                        }
                                    }
                                }

                                // Binding happens only after the list is complete, for both the
                                // fixed-group path and the rebuilt path.
                                comboBox.ItemsSource = selectedrow.HeaderAccountGroupsList;
                                // ConfigTypeId 2, 7 and 8 lock the combo, and so does 3 unless
                                // TypeId is 1119. The combo stays visible and populated but cannot
                                // be changed.
                                if (selectedrow.ConfigTypeId == 2 || (selectedrow.ConfigTypeId == 3 && selectedrow.TypeId != 1119) || selectedrow.ConfigTypeId == 7 || selectedrow.ConfigTypeId == 8)
                                {
                                    comboBox.IsEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookups or casts above ends the handler with an error box, so
                // the row may be left partly set up.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }



        /// <summary>
        /// Stores the hovered combo's current selection in the shared index field so that LostFocus
        /// can put it back.
        /// </summary>
        private void newdgCACBGroupValue_MouseEnter(object sender, MouseEventArgs e)
        {
            index = (sender as ComboBox).SelectedIndex;
        }

        /// <summary>
        /// On focus loss, CashBook, TypeId 2 and TypeId 11 rows top up their group list using
        /// Normal master lookups. Then a required row marked hidden or read-only is checked for
        /// having a selection.
        /// </summary>
        private void newdgCACBGroupValue_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                TransactionConfigurationBodyData masterData = comboBox.DataContext as TransactionConfigurationBodyData;
                if (masterData != null)
                {

                    // Other TypeIds skip the refill and go straight to the required-field check.
                    if (masterData.TypeId == Convert.ToInt32(MstTypeId.CashBook))
                    {
                        List<CommonMstData> result = new List<CommonMstData>();
                        if (masterData.GroupMst.Id > 0)
                            result.Add(masterData.GroupMst);
                        else
                        {
                            result = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.Normal);

                            foreach (CommonMstData cmdata in result)
                            {
                                SectionSelectionCommonMstData accountGroups = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                // Only groups whose Id is not already listed are added, so
                                // existing entries and their Selected flags survive. For example,
                                // a list holding 3 (ticked) that receives 3 and 4 keeps the ticked
                                // 3 and gains an unticked 4.
                                if (!masterData.HeaderAccountGroupsList.Any(x => x.Id.Equals(cmdata.Id)))
                                    masterData.HeaderAccountGroupsList.Add(accountGroups);
                            }
                        }
                        comboBox.ItemsSource = masterData.HeaderAccountGroupsList;
                        // GroupMstList receives either the fixed group alone or the raw lookup
                        // result. PreviewTextInput hands this list to ch when the user types.
                        masterData.GroupMstList = result;
                    }
                    else if (masterData.TypeId == 2)
                    {
                        List<CommonMstData> result = new List<CommonMstData>();
                        if (masterData.GroupMst.Id > 0)
                        {
                            result.Add(masterData.GroupMst);
                        }
                        else
                        {
                            result = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Normal);

                            foreach (CommonMstData cmdata in result)
                            {
                                SectionSelectionCommonMstData accountGroups = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                if (!masterData.HeaderAccountGroupsList.Any(x => x.Id.Equals(cmdata.Id)))
                                    masterData.HeaderAccountGroupsList.Add(accountGroups);
                            }
                        }
                        comboBox.ItemsSource = masterData.HeaderAccountGroupsList;
                        masterData.GroupMstList = result;
                    }
                    else if (masterData.TypeId == 11)
                    {
                        List<CommonMstData> result = new List<CommonMstData>();
                        if (masterData.GroupMst.Id > 0)
                        {
                            result.Add(masterData.GroupMst);
                        }
                        else
                        {
                            result = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.Normal);

                            foreach (CommonMstData cmdata in result)
                            {
                                SectionSelectionCommonMstData accountGroups = new SectionSelectionCommonMstData(cmdata.Id, cmdata.Name);
                                if (!masterData.HeaderAccountGroupsList.Any(x => x.Id.Equals(cmdata.Id)))
                                    masterData.HeaderAccountGroupsList.Add(accountGroups);
                            }
                        }
                        comboBox.ItemsSource = masterData.HeaderAccountGroupsList;
                        masterData.GroupMstList = result;
                    }
                }
                // A required row that is hidden or read-only must keep a value. If the selection
                // has been cleared (-1), the index saved on MouseEnter is restored and the user is
                // told to change the flags instead.
                if (masterData != null && masterData.IsRequired && (masterData.IsHidden || masterData.IsReadOnly))
                {
                    if ((sender as ComboBox).SelectedIndex == -1)
                    {
                        (sender as ComboBox).SelectedIndex = index;
                        msh.MessageBox(MessageType.Error, "Please Uncheck Required or Hidden / Read Only.");
                    }
                }
            }
        }

        /// <summary>
        /// Typing into the combo is forwarded to ch's search helpers only for TypeIds below Brand;
        /// for other types the text input is left to the combo itself.
        /// </summary>
        private void newdgCACBGroupValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                TransactionConfigurationBodyData masterData = comboBox.DataContext as TransactionConfigurationBodyData;
                if (masterData != null)
                {
                    if (masterData.TypeId < Convert.ToInt32(MstTypeId.Brand))
                    {
                        // Maps the numeric TypeId back to its MstTypeId member by scanning every
                        // enum value. If none matches, Code is used as the default.
                        MstTypeId mstTypeIdItem = MstTypeId.Code;
                        foreach (MstTypeId mstTypeId in Enum.GetValues(typeof(MstTypeId)))
                        {
                            if (Convert.ToInt32(mstTypeId) == masterData.TypeId)
                            {
                                mstTypeIdItem = mstTypeId;
                                break;
                            }
                        }

                        // CashBook searches within the cash accounts group set, and every other
                        // type searches by its mapped MstTypeId. Both use the row's GroupMstList.
                        if (masterData.TypeId == Convert.ToInt32(MstTypeId.CashBook))
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashAccountsGroup, sender as System.Windows.Controls.ComboBox, e, masterData.GroupMstList, MasterType.Normal);
                        }
                        else
                        {
                            ch.CustomerAccountsCommonMstFields_PreviewTextInput(comboBox, e, masterData.GroupMstList, mstTypeIdItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// After a group is chosen, a CashBook row reloads its masters into allMastersList and
        /// CommonMstList. For every row, the "Default Value" combo in the same grid row is then
        /// rebound to allMastersList, which for non-CashBook rows still holds whatever the check
        /// box handlers last computed.
        /// </summary>
        private void newdgCACBGroupValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            TransactionConfigurationBodyData bodyData = comboBox.DataContext as TransactionConfigurationBodyData;
            if (bodyData != null)
            {
                if (bodyData.TypeId == Convert.ToInt32(MstTypeId.CashBook))
                {
                    // With a fixed group, the masters come from that group id. If the lookup
                    // returns null or nothing, CommonMstList keeps its previous value, although
                    // allMastersList is still replaced.
                    if (bodyData.GroupMst != null && bodyData.GroupMst.Id > 0)
                    {
                        allMastersList = new List<CommonMstData>();

                        allMastersList = ch.GetAllMastersBasedonGroupId(bodyData.GroupMst.Id);
                        if (allMastersList != null && allMastersList.Count > 0)
                        {
                            bodyData.CommonMstList = null;
                            bodyData.CommonMstList = new List<CommonMstData>();
                            bodyData.CommonMstList = allMastersList;
                        }

                    }
                    else
                    {
                        allMastersList = new List<CommonMstData>();
                        // Without a fixed group, the top 50 masters for the row's TypeId are
                        // loaded using the ACLOVnonBased query.
                        allMastersList = lh.GetTop50MastersFromDataBase(bodyData.TypeId, MasterType.ACLOVnonBased);
                        bodyData.CommonMstList = allMastersList;
                    }
                }

                // The row's container is found by position, so the index within
                // screenConfigHeaderDataSource must match the item order shown in dgHeaderConfig.
                int rowindex = screenConfigHeaderDataSource.IndexOf(bodyData);
                // With row virtualisation, an off-screen row may have no container yet, and this
                // call then returns null.
                DataGridRow row = (DataGridRow)dgHeaderConfig.ItemContainerGenerator.ContainerFromIndex(rowindex);
                if (row == null)
                {
                    // Forcing a layout pass and scrolling the item into view makes the grid
                    // generate the row, and the lookup is then tried once more.
                    dgHeaderConfig.UpdateLayout();
                    dgHeaderConfig.ScrollIntoView(dgHeaderConfig.Items[rowindex]);
                    row = (DataGridRow)dgHeaderConfig.ItemContainerGenerator.ContainerFromIndex(rowindex);
                }

                if (row != null)
                {
                    // The cells presenter is the first one found by the depth-first search of the
                    // row's visual tree in GetVisualChild. It can be missing until the row has
                    // been laid out.
                    DataGridCellsPresenter cellpresenter = GetVisualChild<DataGridCellsPresenter>(row);
                    if (cellpresenter == null)
                    {
                        // Scrolls again using the first column and repeats the search, so that the
                        // cells have a chance to be generated.
                        dgHeaderConfig.ScrollIntoView(rowindex, dgHeaderConfig.Columns[0]);
                        cellpresenter = GetVisualChild<DataGridCellsPresenter>(row);
                    }
                    if (cellpresenter != null)
                    {
                        int numberOfColumns2 = dgHeaderConfig.Columns.Count();
                        for (int colindex = 0; colindex <= numberOfColumns2 - 1; colindex++)
                        {
                            DataGridCell cell = (DataGridCell)cellpresenter.ItemContainerGenerator.ContainerFromIndex(colindex);
                            if (cell != null)
                            {
                                // The target column is found by its header text, so renaming the
                                // "Default Value" header stops this rebind.
                                if (cell.Column.Header.Equals("Default Value"))
                                {
                                    ComboBox grpNameCombo = GetVisualChild<ComboBox>(cell);
                                    if (grpNameCombo != null)
                                    {
                                        // ItemsSource is cleared before the new list is assigned,
                                        // so the combo reloads even when allMastersList is the
                                        // same list object it already shows.
                                        grpNameCombo.ItemsSource = null;
                                        grpNameCombo.ItemsSource = allMastersList;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the visual tree depth-first in child order and returns the first descendant of
        /// type T, or null if there is none. The parent itself is never tested, and a match found
        /// deep in an earlier child's subtree wins over a later direct child.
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

        /// <summary>
        /// Ticking a group records its id and rebuilds allMastersList from the masters of all
        /// ticked groups. The new list reaches the "Default Value" combo only on the next
        /// SelectionChanged.
        /// </summary>
        private void chbxDefaultGroupValue_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                SectionSelectionCommonMstData bodyData = checkBox.DataContext as SectionSelectionCommonMstData;
                // Ids are appended without a duplicate check, because they are de-duplicated
                // before the query below.
                checkedGroupList.Add(bodyData.Id);

                // De-duplication means each group is asked for once. For example, [5, 8, 5]
                // becomes [5, 8].
                List<long> distinctGroupIdsList = checkedGroupList.Distinct().ToList();
                if (distinctGroupIdsList != null && distinctGroupIdsList.Count > 0)
                {
                    allMastersList = new List<CommonMstData>();
                    // This overload takes a list of group ids, while SelectionChanged uses the
                    // single-id form for a fixed group.
                    allMastersList = ch.GetAllMastersBasedonGroupId(distinctGroupIdsList);
                }
                else
                {
                    allMastersList = new List<CommonMstData>();
                    allMastersList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.ACLOVnonBased);

                }
            }
        }

        /// <summary>
        /// Clearing a group's tick removes its id and recomputes allMastersList from the groups
        /// still ticked.
        /// </summary>
        private void chbxDefaultGroupValue_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                SectionSelectionCommonMstData bodyData = checkBox.DataContext as SectionSelectionCommonMstData;
                // RemoveAll drops every matching id. With [5, 5, 8], one uncheck of 5 leaves [8],
                // and group 5 no longer filters the masters.
                checkedGroupList.RemoveAll(x => x == bodyData.Id);

                // Any remaining ids drive the group-based query, as in the Checked handler.
                List<long> distinctGroupIdsList = checkedGroupList.Distinct().ToList();
                if (distinctGroupIdsList != null && distinctGroupIdsList.Count > 0)
                {
                    allMastersList = new List<CommonMstData>();
                    allMastersList = ch.GetAllMastersBasedonGroupId(distinctGroupIdsList);
                }
                else
                {
                    // Once no group is ticked, for example after clearing the only id in [5],
                    // allMastersList falls back to the top 50 masters of the cash accounts group
                    // set.
                    allMastersList = new List<CommonMstData>();
                    allMastersList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.ACLOVnonBased);

                }
            }
        }

        #endregion

        /// <summary>
        /// Ends the hover highlight by setting a fixed white background and black text, not the
        /// colours the check box had before.
        /// </summary>
        private void chbxDefaultGroup_MouseLeave(object sender, MouseEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                checkBox.Background = System.Windows.Media.Brushes.White;
                checkBox.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Highlights a group check box under the mouse with a light sky blue background and yellow
        /// text. MouseLeave resets both colours.
        /// </summary>
        private void chbxDefaultGroup_MouseEnter(object sender, MouseEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                checkBox.Background = System.Windows.Media.Brushes.LightSkyBlue;
                checkBox.Foreground = System.Windows.Media.Brushes.Yellow;
            }
        }
    }
}
