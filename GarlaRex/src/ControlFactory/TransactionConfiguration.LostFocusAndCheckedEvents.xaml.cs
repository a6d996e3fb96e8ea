/*
 * Event handlers for a transaction-configuration grid. In it, each row is a
 * TransactionConfigurationBodyData bound as the DataContext of its combo box, text box and
 * checkboxes. The combo box LostFocus handler rebuilds the default-value drop-down from the row's
 * TypeId. It keeps the row's existing CommonMst when one is chosen, and otherwise loads a lookup
 * list. The text box and checkbox handlers all keep one rule: a field that is required and also
 * hidden or read-only must have a default value. When the rule fails they show a warning through
 * msh.MessageBox and undo the edit. The text box handlers share the defaultString field for that
 * undo. The Loaded checkbox handlers lock or preset flags by ConfigTypeId.
 */
using DevExpress.Xpf.Grid;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration
    {
        #region Combobex
        /// <summary>
        /// Runs every time focus leaves a default-value combo box and replaces its ItemsSource and
        /// the row's CommonMstList. The source depends on TypeId. Most branches follow one pattern:
        /// if the row's CommonMst has an Id above 0, the list holds only that entry; otherwise the
        /// list comes from lh.GetTop50MastersFromDataBase for one group. Example: TypeId 2 with
        /// CommonMst.Id 0 loads the parties group, while TypeId 2 with CommonMst.Id 57 gets a
        /// one-item list. These branches read CommonMst.Id directly, so they expect CommonMst to be
        /// non-null.
        /// </summary>
        private void newdgCACBDefaultValue_LostFocus(object sender, RoutedEventArgs e)
        {
            // The as-cast leaves cb null for any other sender type, and then the handler does
            // nothing at all, not even the required check below.
            var cb = sender as ComboBox;
            if (cb != null)
            {
                // If the DataContext is not a configuration row, tolerance stays null. Then no
                // list is rebuilt, and the required check below is skipped too, because it also
                // tests tolerance.
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    // TypeIds 1 to 6 and 22 to 26 each map to one named account group of
                    // MstTypeGroup and are loaded with MasterType.Master.
                    if (tolerance.TypeId == 1)
                    {
                        var jj = new MstTypeGroup().AccountsGroup;
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        // When an entry is already chosen, only that entry is offered, so leaving
                        // the box does not swap the selection for a fresh lookup. The lookup
                        // result replaces the empty list only when Id is 0 or negative.
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Master);
                        // CommonMstList is given the same list as ItemsSource, as in every branch.
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 2)
                    {
                        var jj = new MstTypeGroup().PartiesGroup;

                        List<CommonMstData> listmst = new List<CommonMstData>();
                        // Same pattern as TypeId 1, but for the parties group.
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 3)
                    {
                        var jj = new MstTypeGroup().NonPartiesAccountsGroup;

                        List<CommonMstData> listmst = new List<CommonMstData>();
                        // Same pattern for the non-party accounts group.
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 4)
                    {
                        var jj = new MstTypeGroup().TaxAccountsGroup;

                        List<CommonMstData> listmst = new List<CommonMstData>();
                        // Same pattern for the tax accounts group.
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 5)
                    {
                        var jj = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;

                        List<CommonMstData> listmst = new List<CommonMstData>();
                        // Same pattern for parties together with cash, bank and OD accounts.
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 6)
                    {
                        var jj = new MstTypeGroup().CashBankODAccountsGroup;

                        List<CommonMstData> listmst = new List<CommonMstData>();
                        // Same pattern for the cash, bank and OD accounts group.
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 7)
                    {
                        // TypeId 7 and TypeId 19 both look up MstTypeId.EmployeeZoneMaster. They
                        // differ only in the MasterType passed: EmployeeMaster here,
                        // SalesmanMaster for TypeId 19.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(MstTypeId.EmployeeZoneMaster, MasterType.EmployeeMaster);
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 17)
                    {
                        // TypeIds 17 and 18 call lh.GetGroupListForConfiguration, not the top-50
                        // lookup, passing ItemGroupMaster and UnitMaster respectively.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetGroupListForConfiguration(MstTypeId.ItemGroupMaster);
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 18)
                    {
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetGroupListForConfiguration(MstTypeId.UnitMaster);
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 19)
                    {
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(MstTypeId.EmployeeZoneMaster, MasterType.SalesmanMaster);
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 8) // Location Selection
                    {
                        // The location and bin branches ignore CommonMst. Each one calls a Get...
                        // method with null and then binds a shared list field of the form
                        // (locationsList, toLocationsList, storageBinsList, toStorageBinsList,
                        // transitBinsList). The field is read only after the call returns, so the
                        // two steps must stay in this order.
                        GetLocationsListForTheSelectedBranch(null);
                        cb.ItemsSource = locationsList;
                        tolerance.CommonMstList = locationsList;
                    }
                    else if (tolerance.TypeId == 20) // To Location Selection
                    {
                        // Counterpart of the location branch on the "to" side, reading
                        // toLocationsList rather than locationsList.
                        GetLocationsListForTheSelectedToBranch(null);
                        cb.ItemsSource = toLocationsList;
                        tolerance.CommonMstList = toLocationsList;
                    }
                    else if (tolerance.TypeId == 9)
                    {
                        // TypeId 9 binds storageBinsList after
                        // GetStorageBinsListForTheSelectedLocation has run.
                        GetStorageBinsListForTheSelectedLocation(null);
                        cb.ItemsSource = storageBinsList;
                        tolerance.CommonMstList = storageBinsList;
                    }
                    else if (tolerance.TypeId == 21) // To Storage Bins
                    {
                        // "To" side counterpart of TypeId 9, reading toStorageBinsList.
                        GetStorageBinsListForTheSelectedToLocation(null);
                        cb.ItemsSource = toStorageBinsList;
                        tolerance.CommonMstList = toStorageBinsList;
                    }
                    else if (tolerance.TypeId == 16) // Transit Bins
                    {
                        // TypeId 16 binds transitBinsList after
                        // GetTransitBinsListForTheSelectedLocation has run.
                        GetTransitBinsListForTheSelectedLocation(null);
                        cb.ItemsSource = transitBinsList;
                        tolerance.CommonMstList = transitBinsList;
                    }
                    else if (tolerance.TypeId == 10) // Round Off Type
                    {

                        // Fixed-list branches (TypeIds 10, 12, 13, 14, 15) put the chosen entry
                        // first and then append every entry of the full list whose Id differs, so
                        // the chosen one is not listed twice. Example: chosen Id 2 and full list
                        // Ids 1, 2, 3 give 2, 1, 3. With no choice (Id 0), nothing is put first,
                        // and any entry whose own Id is 0 is also filtered out.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);

                        foreach (var itemToAdd in new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData())
                        {
                            if (itemToAdd.Id != tolerance.CommonMst.Id)
                            {
                                listmst.Add(itemToAdd);
                            }
                        }
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;

                    }
                    else if (tolerance.TypeId == 11) // Income Accounts
                    {
                        // TypeId 11 follows the single-entry-or-lookup pattern with the incomes
                        // accounts group.
                        var jj = new MstTypeGroup().IncomesAccountsGroup;
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.Master);
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 12) // Service Type
                    {
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);

                        // Same first-then-others merge as the round-off branch, over
                        // lh.GetServiceTypeData.
                        foreach (var itemToAdd in lh.GetServiceTypeData())
                        {
                            if (itemToAdd.Id != tolerance.CommonMst.Id)
                            {
                                listmst.Add(itemToAdd);
                            }
                        }
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;

                    }
                    else if (tolerance.TypeId == 13) // Fuel Type
                    {
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);

                        // Same merge over lh.GetFuelStatusData.
                        foreach (var itemToAdd in lh.GetFuelStatusData())
                        {
                            if (itemToAdd.Id != tolerance.CommonMst.Id)
                            {
                                listmst.Add(itemToAdd);
                            }
                        }
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 14) //Order Type
                    {
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);

                        // Same merge over lh.GetOrderTypeData.
                        foreach (var itemToAdd in lh.GetOrderTypeData())
                        {
                            if (itemToAdd.Id != tolerance.CommonMst.Id)
                            {
                                listmst.Add(itemToAdd);
                            }
                        }
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 15) //PRODUCTION TYPE ID
                    {
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);

                        // Same merge over lh.GetProductionTransTypeData.
                        foreach (var itemToAdd in lh.GetProductionTransTypeData())
                        {
                            if (itemToAdd.Id != tolerance.CommonMst.Id)
                            {
                                listmst.Add(itemToAdd);
                            }
                        }
                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 22)
                    {
                        var jj = new MstTypeGroup().CustomerAccountsWithCashBankODAccounts;

                        // Same pattern for customer accounts together with cash, bank and OD
                        // accounts.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 23)
                    {
                        var jj = new MstTypeGroup().SupplierAccountsWithCashBankODAccounts;

                        // Same pattern for supplier accounts together with cash, bank and OD
                        // accounts.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 24)
                    {
                        var jj = new MstTypeGroup().BankODAssetsAccountsGroup;

                        // Same pattern for the bank, OD and assets accounts group.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 25)
                    {
                        var jj = new MstTypeGroup().ControlAccountsGroup;

                        // Same pattern for the control accounts group.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().ControlAccountsGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 26)
                    {
                        var jj = new MstTypeGroup().PurchaseAccountsWithInventoryGroup;

                        // Same pattern for purchase accounts together with the inventory group.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Master);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 41)
                    {
                        var jj = new MstTypeGroup().StudentsGroup;

                        // TypeId 41 uses StudentsGroup but passes MasterType.InventoryMaster
                        // instead of MasterType.Master.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(new MstTypeGroup().StudentsGroup, MasterType.InventoryMaster);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else if (tolerance.TypeId == 60)
                    {

                        // TypeId 60 looks up MstTypeId.StudentCategory with
                        // MasterType.InventoryMaster.
                        List<CommonMstData> listmst = new List<CommonMstData>();
                        if (tolerance.CommonMst.Id > 0)
                            listmst.Add(tolerance.CommonMst);
                        else
                            listmst = lh.GetTop50MastersFromDataBase(MstTypeId.StudentCategory, MasterType.InventoryMaster);

                        cb.ItemsSource = listmst;
                        tolerance.CommonMstList = listmst;
                    }
                    else
                    {
                        // For any TypeId not matched above, a value below the numeric
                        // MstTypeId.EmployeeMaster is itself passed as the master type to the
                        // lookup, with MasterType.Master.
                        if (tolerance.TypeId < Convert.ToInt32(MstTypeId.EmployeeMaster))
                        {
                            List<CommonMstData> listmst = new List<CommonMstData>();
                            if (tolerance.CommonMst.Id > 0)
                                listmst.Add(tolerance.CommonMst);
                            else
                                listmst = lh.GetTop50MastersFromDataBase(tolerance.TypeId, MasterType.Master);

                            cb.ItemsSource = listmst;
                            tolerance.CommonMstList = listmst;
                        }
                        else if (tolerance.TypeId == Convert.ToInt32(MstTypeId.StudentCategory))
                        {
                            // A TypeId equal to MstTypeId.StudentCategory also goes to the lookup,
                            // but with MasterType.Master, unlike the InventoryMaster used in the
                            // TypeId 60 branch.
                            List<CommonMstData> listmst = new List<CommonMstData>();
                            if (tolerance.CommonMst.Id > 0)
                                listmst.Add(tolerance.CommonMst);
                            else
                                listmst = lh.GetTop50MastersFromDataBase(tolerance.TypeId, MasterType.Master);

                            cb.ItemsSource = listmst;
                            tolerance.CommonMstList = listmst;
                        }
                        else
                        {
                            // All other TypeIds are filtered in memory from
                            // LoginUserSession._LoginMstDataList. An entry is kept when its TypeId
                            // matches, Inactive is not 1 and GroupId is not 1. The current
                            // CommonMst is not put first here, so the list holds only the filtered
                            // entries.
                            List<CommonMstData> listmst = new List<CommonMstData>();
                            listmst.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(tolerance.TypeId) && x.Inactive != 1 && x.GroupId != 1).ToList());
                            cb.ItemsSource = listmst;
                            tolerance.CommonMstList = listmst;
                        }
                    }
                }

                // After the list is rebuilt, a row that is required and also hidden or read-only
                // must still have a selection. If SelectedIndex is -1, the selection is set back
                // to the index field and a warning is shown.
                if (tolerance != null && tolerance.IsRequired && (tolerance.IsHidden || tolerance.IsReadOnly) && (sender as ComboBox).SelectedIndex == -1)
                {
                    (sender as ComboBox).SelectedIndex = index;
                    msh.MessageBox(MessageType.Warning, "Please Uncheck Required or Hidden / Read Only.");
                }
            }
        }

        #endregion

        #region TextBox Events
        /// <summary>
        /// Applies the same required-versus-hidden/read-only rule to free-text defaults. On failure
        /// it restores the text captured on mouse enter or focus.
        /// </summary>
        private void newtxtConfig_LostFocus(object sender, RoutedEventArgs e)
        {
            CustomTextBox cb = sender as CustomTextBox;
            if (cb != null)
            {
                // Any DataContext that is not a configuration row skips the check.
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    // The check applies only when the row is required and also hidden or
                    // read-only. Every other combination accepts any text.
                    if (tolerance.IsRequired && (tolerance.IsHidden || tolerance.IsReadOnly))
                    {
                        // The value tested comes from the row's CommonMst, not from the box's
                        // Text. It is the Id when the Id is above 0, and otherwise the Name.
                        // Example: Id 0 with a non-empty Name counts as set. A null CommonMst
                        // leaves value empty.
                        string value = string.Empty;
                        if (tolerance.CommonMst != null)
                        {
                            if (tolerance.CommonMst.Id > 0)
                            {
                                value = tolerance.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tolerance.CommonMst.Name))
                            {
                                value = tolerance.CommonMst.Name;
                            }
                        }
                        // The text is rolled back to defaultString, the value captured by
                        // newtxtConfig_MouseEnter or newtxtConfig_GotFocus.
                        if (string.IsNullOrEmpty(value))
                        {
                            (sender as CustomTextBox).Text = defaultString;
                            msh.MessageBox(MessageType.Warning, "Please Uncheck Required or Hidden / Read Only.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the box's text before editing so newtxtConfig_LostFocus can restore it;
        /// newtxtConfig_GotFocus does the same for a keyboard-only edit.
        /// </summary>
        private void newtxtConfig_MouseEnter(object sender, MouseEventArgs e)
        {
            defaultString = (sender as CustomTextBox).Text;
        }

        private void newtxtConfig_GotFocus(object sender, RoutedEventArgs e)
        {
            // Both this handler and the mouse-enter handler overwrite defaultString, and the one
            // that fired last wins. If the pointer passes over the box after it gains focus, the
            // text captured on focus is replaced.
            defaultString = (sender as CustomTextBox).Text;
        }
        #endregion

        #region CheckBox Events

        /// <summary>
        /// Validates ticking Required on a row that is already hidden or read-only: such a row
        /// needs a default value. ConfigTypeId 11 skips the check entirely.
        /// </summary>
        private void cbRequired_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    if ((tolerance.IsHidden || tolerance.IsReadOnly) && tolerance.ConfigTypeId != 11)
                    {
                        // Same derivation as in the text box handler: the Id when above 0, else
                        // the Name, else empty.
                        string value = string.Empty;
                        if (tolerance.CommonMst != null)
                        {
                            if (tolerance.CommonMst.Id > 0)
                            {
                                value = tolerance.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tolerance.CommonMst.Name))
                            {
                                value = tolerance.CommonMst.Name;
                            }
                        }
                        // ConfigTypeId 2 accepts an empty default here, so Required stays ticked
                        // for that type.
                        if (string.IsNullOrEmpty(value) && tolerance.ConfigTypeId != 2)
                        {
                            msh.MessageBox(MessageType.Warning, "Please Set Default Value.");
                            // Setting IsChecked to false raises Unchecked, not Checked, so this
                            // handler is not re-entered.
                            cb.IsChecked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates ticking ReadOnly. The check applies when the row is required, or when its
        /// ConfigTypeId is 1 or 2, except for ConfigTypeId 11.
        /// </summary>
        private void cbReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    if ((tolerance.IsRequired || tolerance.ConfigTypeId == 1 || tolerance.ConfigTypeId == 2) && tolerance.ConfigTypeId != 11)
                    {
                        // Same derivation of the default value as above.
                        string value = string.Empty;
                        if (tolerance.CommonMst != null)
                        {
                            if (tolerance.CommonMst.Id > 0)
                            {
                                value = tolerance.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tolerance.CommonMst.Name))
                            {
                                value = tolerance.CommonMst.Name;
                            }
                        }

                        // For ConfigTypeId 2 the box is forced ticked and the empty-default test
                        // is never reached. Example: ConfigTypeId 1, not required, CommonMst null
                        // gives an empty value, so the box is unticked and the warning shown.
                        if (tolerance.ConfigTypeId == 2)
                        {
                            (sender as CheckBox).IsChecked = true;
                        }
                        else if (string.IsNullOrEmpty(value))
                        {
                            (sender as CheckBox).IsChecked = false;
                            msh.MessageBox(MessageType.Warning, "This is Required Field. So Set the Default Value.");
                        }


                    }
                }
            }
        }

        private void cbHidden_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    // The same condition as the ReadOnly handler, but with no ConfigTypeId 2
                    // exception. A ConfigTypeId 2 row without a default therefore cannot be
                    // hidden, even though it can be read-only.
                    if ((tolerance.IsRequired || tolerance.ConfigTypeId == 1 || tolerance.ConfigTypeId == 2) && tolerance.ConfigTypeId != 11)
                    {
                        // Same derivation of the default value as above.
                        string value = string.Empty;
                        if (tolerance.CommonMst != null)
                        {
                            if (tolerance.CommonMst.Id > 0)
                            {
                                value = tolerance.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(tolerance.CommonMst.Name))
                            {
                                value = tolerance.CommonMst.Name;
                            }
                        }
                        if (string.IsNullOrEmpty(value))
                        {
                            (sender as CheckBox).IsChecked = false;
                            msh.MessageBox(MessageType.Warning, "This is Required Field. So Set the Default Value.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs each time a Required checkbox of the "B" set is loaded. ConfigTypeIds 1, 2 and 6
        /// are locked and ticked. ConfigTypeIds 3, 4 and 7 are locked and keep their current tick.
        /// Other types are left as bound.
        /// </summary>
        private void cbBRequired_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    // Setting IsChecked here goes through the same Checked event as a user click,
                    // so cbBRequired_Checked, if attached to this box, also runs for it.
                    if (tolerance.ConfigTypeId == 1 || tolerance.ConfigTypeId == 2 || tolerance.ConfigTypeId == 6)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                    else if (tolerance.ConfigTypeId == 3 || tolerance.ConfigTypeId == 4 || tolerance.ConfigTypeId == 7)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs each time a ReadOnly checkbox of the "B" set is loaded. ConfigTypeId 1 is locked
        /// and keeps its current tick. ConfigTypeIds 3, 7 and 10 are locked and ticked.
        /// </summary>
        private void cbBReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    // The ConfigTypeId 10 branch below repeats the 3 and 7 handling.
                    if (tolerance.ConfigTypeId == 1)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    else if (tolerance.ConfigTypeId == 3 || tolerance.ConfigTypeId == 7)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                    else if (tolerance.ConfigTypeId == 10)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs each time a Hidden checkbox of the "B" set is loaded. ConfigTypeId 1 is locked. For
        /// ConfigTypeIds 5, 6, 7 and 10 the tick is set from the row's IsHidden and the box stays
        /// enabled.
        /// </summary>
        private void cbBHidden_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    if (tolerance.ConfigTypeId == 1)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    else if (tolerance.ConfigTypeId == 5 || tolerance.ConfigTypeId == 6 || tolerance.ConfigTypeId == 7)
                    {
                        // Ticking or unticking from IsHidden puts the box back in line with the
                        // row, whatever the box showed before.
                        if (tolerance.IsHidden)
                            (sender as CheckBox).IsChecked = true;
                        else
                            (sender as CheckBox).IsChecked = false;
                    }
                    else if (tolerance.ConfigTypeId == 10)
                    {
                        if (tolerance.IsHidden)
                            (sender as CheckBox).IsChecked = true;
                        else
                            (sender as CheckBox).IsChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Vetoes ticking Required in the "B" set when the row is hidden or read-only and its
        /// ConfigTypeId is 0, 3, 5 or 7. Other ConfigTypeIds accept the combination without any
        /// check for a default value.
        /// </summary>
        private void cbBRequired_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {
                    if ((tolerance.IsHidden || tolerance.IsReadOnly) && (tolerance.ConfigTypeId == 0 || tolerance.ConfigTypeId == 3 || tolerance.ConfigTypeId == 7 || tolerance.ConfigTypeId == 5))
                    {
                        (sender as CheckBox).IsChecked = false;
                        msh.MessageBox(MessageType.Warning, "This field is Hidden/ReadOnly. You can't set as Required.");
                    }
                }
            }
        }

        /// <summary>
        /// Vetoes ticking Hidden in the "B" set on a required row. ConfigTypeIds 2, 6, 9 and 10 are
        /// exempt, and the tick is kept even when the row is required. This matches
        /// cbBRequired_Loaded, which ticks Required for 2 and 6.
        /// </summary>
        private void cbBHidden_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var tolerance = cb.DataContext as TransactionConfigurationBodyData;
                if (tolerance != null)
                {

                    if (tolerance.ConfigTypeId == 2 || tolerance.ConfigTypeId == 6 || tolerance.ConfigTypeId == 9 || tolerance.ConfigTypeId == 10)
                    {
                        (sender as CheckBox).IsChecked = true;
                    }
                    else if (tolerance.IsRequired)
                    {
                        (sender as CheckBox).IsChecked = false;
                        msh.MessageBox(MessageType.Warning, "This is Required Field. You can't set as Hidden.");
                    }
                }
            }
        }
        #endregion
    }
}
