/*
 * Lets a user set up transaction field rows, where each row is a TransactionConfigurationBodyData
 * reached through a control's DataContext. When a default-value combo box loses focus, it fills
 * the combo's items from a source chosen by the row's TypeId. When a text box loses focus, or a
 * Required, ReadOnly or Hidden check box is checked, the handlers undo the change and show a
 * message if it breaks a rule. The main rule is that a required row that is hidden or read-only
 * must have a default value, meaning CommonMst with an Id above zero or a non-empty Name. The
 * Loaded handlers lock or preset the check boxes by ConfigTypeId. The text box handlers share the
 * defaultString field: MouseEnter stores the text and LostFocus puts it back.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen.Filters;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        #region New Events

        /// <summary>
        /// Builds the combo's item list from the row's TypeId, then checks the required rule on the
        /// selection. In most branches, a row that already has a CommonMst with Id above zero gets
        /// a one-item list holding just that value, and only a row without one is loaded from a
        /// lookup. Both the combo's ItemsSource and the row's CommonMstList are set, so the row
        /// holds the same entries the combo shows.
        /// </summary>
        private void newdgCACBDefaultValue_LostFocus(object sender, RoutedEventArgs e)
        {
            // Any sender that is not a ComboBox, or whose DataContext is not a body row, leaves
            // the handler with no effect.
            ComboBox ed = sender as ComboBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = ed.DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    // TypeIds 1 to 6, 11 and 22 to 26 all follow the same pattern. Each takes one
                    // account-group property of a new MstTypeGroup and passes it to
                    // GetTop50MastersFromDataBase together with MasterType.AccountsMaster.
                    if (selectedItem.TypeId == 1)
                    {
                        var mtList = new MstTypeGroup().AccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        // Example: if CommonMst.Id is 7, the list is just that one entry and no
                        // lookup runs. If CommonMst.Id is 0, the list is whatever the lookup
                        // returns.
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            ,TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        // AddRange keeps the entries the row's CommonMstList already held and adds
                        // these after them. This differs from the branches that assign the list,
                        // which replace it.
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 2)
                    {
                        // TypeId 2 uses the parties group but still passes AccountsMaster as the
                        // master type.
                        var mtList = new MstTypeGroup().PartiesGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 3)
                    {
                        // TypeId 3 uses the non-party accounts group.
                        var mtList = new MstTypeGroup().NonPartiesAccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 4)
                    {
                        // TypeId 4 uses the tax accounts group.
                        var mtList = new MstTypeGroup().TaxAccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 5)
                    {
                        // TypeId 5 uses parties together with the cash, bank and OD accounts.
                        var mtList = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 6)
                    {
                        // TypeId 6 uses only the cash, bank and OD accounts group.
                        var mtList = new MstTypeGroup().CashBankODAccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 7)
                    {
                        // TypeId 7 loads vouchers by passing MstTypeId.Voucher with VoucherMaster
                        // instead of an account group.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Voucher, TalleTor.LandevelEnums.MasterType.VoucherMaster);

                        ed.ItemsSource = lstCMData;
                        // Assigning the list makes the row and the combo share one List instance,
                        // so a later change to either one shows in the other.
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 17)
                    {
                        // TypeIds 17 and 18 use GetGroupListForConfiguration. Type 17 passes the
                        // header group types and type 18 passes the details group types.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetGroupListForConfiguration(TalleTor.LandevelEnums.MstTypeId.HeaderGroupsTypes);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 18)
                    {
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetGroupListForConfiguration(TalleTor.LandevelEnums.MstTypeId.DetailsGroupsTypes);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 19)
                    {
                        // TypeId 19 loads vouchers like type 7, but with
                        // OrganizationVoucherMaster.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Voucher, TalleTor.LandevelEnums.MasterType.OrganizationVoucherMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 8)
                    {
                        // TypeIds 8, 20, 9, 21 and 16 call a fetch method with null and then read
                        // a shared list field. The field is read only after the call, so the combo
                        // and the row get the field's value as it stands then.
                        GetLocationsListForTheSelectedBranch(null);
                        // The combo and the row now point to the same locationsList instance as
                        // the class field.
                        ed.ItemsSource = locationsList;
                        selectedItem.CommonMstList = locationsList;
                    }
                    else if (selectedItem.TypeId == 20)
                    {
                        // TypeId 20 is the to-branch version of type 8 and uses the
                        // toLocationsList field.
                        GetLocationsListForTheSelectedToBranch(null);
                        ed.ItemsSource = toLocationsList;
                        selectedItem.CommonMstList = toLocationsList;
                    }
                    else if (selectedItem.TypeId == 9)
                    {
                        // TypeId 9 uses the storage bins of the selected location.
                        GetStorageBinsListForTheSelectedLocation(null);
                        ed.ItemsSource = storageBinsList;
                        selectedItem.CommonMstList = storageBinsList;
                    }
                    else if (selectedItem.TypeId == 21)
                    {
                        // TypeId 21 uses the storage bins of the selected to-location.
                        GetStorageBinsListForTheSelectedToLocation(null);
                        ed.ItemsSource = toStorageBinsList;
                        selectedItem.CommonMstList = toStorageBinsList;
                    }
                    else if (selectedItem.TypeId == 16)
                    {
                        // TypeId 16 uses the transit bins of the selected location.
                        GetTransitBinsListForTheSelectedLocation(null);
                        ed.ItemsSource = transitBinsList;
                        selectedItem.CommonMstList = transitBinsList;
                    }
                    else if (selectedItem.TypeId == 10)
                    {
                        // TypeIds 10 and 12 to 15 always load the full list. They put the current
                        // value first and add the other entries after it, skipping the current Id.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);

                        // Example: with the current Id 3 and the helper returning Ids 1, 2 and 3,
                        // the list becomes 3, 1, 2, so the current value shows once and at the
                        // top.
                        foreach (CommonMstData cm in new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData())
                        {
                            // When CommonMst.Id is 0, nothing is put first, and this filter also
                            // drops any helper entry whose Id is 0.
                            if (cm.Id != selectedItem.CommonMst.Id)
                            {
                                lstCMData.Add(cm);
                            }
                        }

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 11)
                    {
                        // TypeId 11 uses the incomes accounts group with the same
                        // single-item-or-lookup pattern.
                        var mtList = new MstTypeGroup().IncomesAccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 12)
                    {
                        // TypeId 12 takes service types from AutoServiceHelper, with the current
                        // value first.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);

                        foreach (CommonMstData cm in new AutoServiceHelper().GetServiceTypeData())
                        {
                            if (cm.Id != selectedItem.CommonMst.Id)
                            {
                                lstCMData.Add(cm);
                            }
                        }

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 13)
                    {
                        // TypeId 13 takes fuel statuses from AutoServiceHelper in the same way.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);

                        foreach (CommonMstData cm in new AutoServiceHelper().GetFuelStatusData())
                        {
                            if (cm.Id != selectedItem.CommonMst.Id)
                            {
                                lstCMData.Add(cm);
                            }
                        }

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 14)
                    {
                        // TypeId 14 gets order types from GetOrderTypeData and puts the current
                        // value first.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);

                        foreach (CommonMstData cm in lh.GetOrderTypeData())
                        {
                            if (cm.Id != selectedItem.CommonMst.Id)
                            {
                                lstCMData.Add(cm);
                            }
                        }

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 15)
                    {
                        // TypeId 15 gets production transaction types from
                        // GetProductionTransTypeData in the same way.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);

                        foreach (CommonMstData cm in lh.GetProductionTransTypeData())
                        {
                            if (cm.Id != selectedItem.CommonMst.Id)
                            {
                                lstCMData.Add(cm);
                            }
                        }

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList = lstCMData;
                    }
                    else if (selectedItem.TypeId == 22)
                    {
                        // TypeId 22 uses customer accounts plus cash, bank and OD accounts.
                        var mtList = new MstTypeGroup().CustomerAccountsWithCashBankODAccounts;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 23)
                    {
                        // TypeId 23 uses supplier accounts plus cash, bank and OD accounts.
                        var mtList = new MstTypeGroup().SupplierAccountsWithCashBankODAccounts;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 24)
                    {
                        // TypeId 24 uses the bank, OD and asset accounts group.
                        var mtList = new MstTypeGroup().BankODAssetsAccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 25)
                    {
                        // TypeId 25 uses the control accounts group.
                        var mtList = new MstTypeGroup().ControlAccountsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 26)
                    {
                        // TypeId 26 uses purchase accounts together with the inventory group.
                        var mtList = new MstTypeGroup().PurchaseAccountsWithInventoryGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList
                            , TalleTor.LandevelEnums.MasterType.AccountsMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 41)
                    {
                        // TypeId 41 uses the students group but passes EmployeeMaster instead of
                        // AccountsMaster.
                        var mtList = new MstTypeGroup().StudentsGroup;

                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(mtList, TalleTor.LandevelEnums.MasterType.EmployeeMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else if (selectedItem.TypeId == 60)
                    {
                        // TypeId 60 passes MstTypeId.Normalleads with EmployeeMaster and appends
                        // to the row's list.
                        List<CommonMstData> lstCMData = new List<CommonMstData>();
                        if (selectedItem.CommonMst.Id > 0)
                            lstCMData.Add(selectedItem.CommonMst);
                        else
                            lstCMData = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Normalleads, TalleTor.LandevelEnums.MasterType.EmployeeMaster);

                        ed.ItemsSource = lstCMData;
                        selectedItem.CommonMstList.AddRange(lstCMData);
                    }
                    else
                    {
                        // Any TypeId not matched above ends up here. Convert.ToInt32 turns the
                        // enum member into its underlying number. A TypeId below Currency's number
                        // is passed straight through as the lookup key, with AccountsMaster.
                        if (selectedItem.TypeId < Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency))
                        {
                            List<CommonMstData> lstCMData = new List<CommonMstData>();
                            if (selectedItem.CommonMst.Id > 0)
                                lstCMData.Add(selectedItem.CommonMst);
                            else
                                lstCMData = lh.GetTop50MastersFromDataBase(selectedItem.TypeId, TalleTor.LandevelEnums.MasterType.AccountsMaster);


                            ed.ItemsSource = lstCMData;
                            selectedItem.CommonMstList = lstCMData;
                        }
                        else if (selectedItem.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Normalleads))
                        {
                            // A TypeId equal to Normalleads's number also passes itself through
                            // with AccountsMaster, and the result replaces the row's list.
                            List<CommonMstData> lstCMData = new List<CommonMstData>();
                            if (selectedItem.CommonMst.Id > 0)
                                lstCMData.Add(selectedItem.CommonMst);
                            else
                                lstCMData = lh.GetTop50MastersFromDataBase(selectedItem.TypeId, TalleTor.LandevelEnums.MasterType.AccountsMaster);

                            ed.ItemsSource = lstCMData;
                            selectedItem.CommonMstList = lstCMData;
                        }
                        else
                        {
                            // Every remaining type is filtered from the in-memory
                            // LoginUserSession._LoginMstDataList. It keeps entries with the same
                            // TypeId, Inactive not equal to 1 and GroupId not equal to 1. This
                            // branch does not check the row's current CommonMst, so the current
                            // value shows only if that list contains it.
                            List<CommonMstData> lstCMData = new List<CommonMstData>();
                            lstCMData.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(selectedItem.TypeId) && x.Inactive != 1 && x.GroupId != 1).ToList());

                            ed.ItemsSource = lstCMData;
                            selectedItem.CommonMstList = lstCMData;
                        }
                    }
                }

                // This runs after the items are replaced. If the row is required and hidden or
                // read-only and the combo has no selection, the selection is set back to the
                // class's index field and the user is told to change the flags.
                if (selectedItem != null && selectedItem.IsRequired && (selectedItem.IsHidden || selectedItem.IsReadOnly) && (sender as ComboBox).SelectedIndex == -1)
                {
                    (sender as ComboBox).SelectedIndex = index;
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Uncheck Required or Hidden / Read Only.");
                }
            }
        }

        /// <summary>
        /// Does the same required check for text box rows. The default is CommonMst.Id as text when
        /// it is above zero, otherwise CommonMst.Name. If there is no default, the text is set back
        /// to the value MouseEnter captured.
        /// </summary>
        private void newtxtConfig_LostFocus(object sender, RoutedEventArgs e)
        {
            CustomTextBox ed = sender as CustomTextBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CustomTextBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if (selectedItem.IsRequired && (selectedItem.IsHidden || selectedItem.IsReadOnly))
                    {
                        // Example: Id 12 gives "12". Id 0 with Name "Cash" gives "Cash". Id 0 with
                        // an empty Name, or a null CommonMst, gives an empty string and the text
                        // is reset.
                        string cmid = string.Empty;
                        if (selectedItem.CommonMst != null)
                        {
                            if (selectedItem.CommonMst.Id > 0)
                            {
                                cmid = selectedItem.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(selectedItem.CommonMst.Name))
                            {
                                cmid = selectedItem.CommonMst.Name;
                            }
                        }

                        if (string.IsNullOrEmpty(cmid))
                        {
                            (sender as CustomTextBox).Text = defaultString;
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Uncheck Required or Hidden / Read Only.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All text boxes that use this handler share one defaultString field. LostFocus therefore
        /// restores the text of whichever box the pointer entered last.
        /// </summary>
        private void newtxtConfig_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            defaultString = (sender as CustomTextBox).Text;
        }

        /// <summary>
        /// Stops Required from being checked on a hidden or read-only row that has no default. Rows
        /// with ConfigTypeId 11 skip the check, and rows with ConfigTypeId 2 are never unchecked
        /// here.
        /// </summary>
        private void cbRequired_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if ((selectedItem.IsHidden || selectedItem.IsReadOnly) && selectedItem.ConfigTypeId != 11)
                    {
                        // The default is worked out the same way as in newtxtConfig_LostFocus: the
                        // Id if it is above zero, otherwise a non-empty Name.
                        string cmid = string.Empty;
                        if (selectedItem.CommonMst != null)
                        {
                            if (selectedItem.CommonMst.Id > 0)
                            {
                                cmid = selectedItem.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(selectedItem.CommonMst.Name))
                            {
                                cmid = selectedItem.CommonMst.Name;
                            }
                        }

                        // Example: a hidden row with ConfigTypeId 2 and no default stays required.
                        // The same row with ConfigTypeId 4 is unchecked.
                        if (string.IsNullOrEmpty(cmid) && selectedItem.ConfigTypeId != 2)
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Set Default Value.");
                            // Setting IsChecked to false raises Unchecked, not Checked, so this
                            // handler does not run again.
                            ed.IsChecked = false;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Applies to rows that are required or have ConfigTypeId 1 or 2, but not ConfigTypeId 11.
        /// ConfigTypeId 2 always stays read-only. The others are unchecked when they have no
        /// default.
        /// </summary>
        private void cbReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if ((selectedItem.IsRequired || selectedItem.ConfigTypeId == 1 || selectedItem.ConfigTypeId == 2) && selectedItem.ConfigTypeId != 11)
                    {
                        string cmid = string.Empty;
                        if (selectedItem.CommonMst != null)
                        {
                            if (selectedItem.CommonMst.Id > 0)
                            {
                                cmid = selectedItem.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(selectedItem.CommonMst.Name))
                            {
                                cmid = selectedItem.CommonMst.Name;
                            }
                        }

                        // In a Checked handler the box is already true, so this assignment does
                        // not change its state, and no default is needed for ConfigTypeId 2.
                        if (selectedItem.ConfigTypeId == 2)
                            (sender as CheckBox).IsChecked = true;
                        else
                        {
                            if (string.IsNullOrEmpty(cmid))
                            {
                                (sender as CheckBox).IsChecked = false;
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "This is Required Field. So Set the Default Value.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same condition as cbReadOnly_Checked but has no exception for ConfigTypeId 2.
        /// Example: a row with ConfigTypeId 2 and no default can stay read-only but is unchecked
        /// here when marked hidden.
        /// </summary>
        private void cbHidden_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if ((selectedItem.IsRequired || selectedItem.ConfigTypeId == 1 || selectedItem.ConfigTypeId == 2) && selectedItem.ConfigTypeId != 11)
                    {
                        string cmid = string.Empty;
                        if (selectedItem.CommonMst != null)
                        {
                            if (selectedItem.CommonMst.Id > 0)
                            {
                                cmid = selectedItem.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(selectedItem.CommonMst.Name))
                            {
                                cmid = selectedItem.CommonMst.Name;
                            }
                        }

                        if (string.IsNullOrEmpty(cmid))
                        {
                            (sender as CheckBox).IsChecked = false;
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "This is Required Field. So Set the Default Value.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when each row's Required box loads. ConfigTypeId 1, 2 and 6 lock the box as
        /// checked. ConfigTypeId 3, 4 and 7 lock it at whatever value it is bound to.
        /// </summary>
        private void cbBRequired_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if (selectedItem.ConfigTypeId == 1 || selectedItem.ConfigTypeId == 2 || selectedItem.ConfigTypeId == 6)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                    else if (selectedItem.ConfigTypeId == 3 || selectedItem.ConfigTypeId == 4 || selectedItem.ConfigTypeId == 7)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// For the ReadOnly box, ConfigTypeId 1 locks it as it is. ConfigTypeId 3, 7 and 10 lock it
        /// as checked. Other types stay editable.
        /// </summary>
        private void cbBReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if (selectedItem.ConfigTypeId == 1)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    else if (selectedItem.ConfigTypeId == 3 || selectedItem.ConfigTypeId == 7)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                    else if (selectedItem.ConfigTypeId == 10)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// For the Hidden box, ConfigTypeId 1 locks it. ConfigTypeId 5, 6, 7 and 10 copy the row's
        /// IsHidden into the box and leave it enabled.
        /// </summary>
        private void cbBHidden_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if (selectedItem.ConfigTypeId == 1)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    else if (selectedItem.ConfigTypeId == 5 || selectedItem.ConfigTypeId == 6 || selectedItem.ConfigTypeId == 7)
                    {
                        if (selectedItem.IsHidden)
                            (sender as CheckBox).IsChecked = true;
                        else
                            (sender as CheckBox).IsChecked = false;
                    }
                    else if (selectedItem.ConfigTypeId == 10)
                    {
                        if (selectedItem.IsHidden)
                            (sender as CheckBox).IsChecked = true;
                        else
                            (sender as CheckBox).IsChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike cbRequired_Checked, this handler does not look for a default value. It refuses
        /// Required only on hidden or read-only rows with ConfigTypeId 0, 3, 5 or 7. Every other
        /// ConfigTypeId may be both required and hidden.
        /// </summary>
        private void cbBRequired_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if ((selectedItem.IsHidden || selectedItem.IsReadOnly) &&
                        (selectedItem.ConfigTypeId == 0 || selectedItem.ConfigTypeId == 3 || selectedItem.ConfigTypeId == 7 || selectedItem.ConfigTypeId == 5))
                    {
                        (sender as CheckBox).IsChecked = false;
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "This field is Hidden/ReadOnly. You can't set as Required.");
                    }
                }
            }
        }

        /// <summary>
        /// ConfigTypeId 2, 6, 9 and 10 keep Hidden checked even when the row is required. For any
        /// other type, a required row has Hidden unchecked. Example: a required row with
        /// ConfigTypeId 4 is unchecked and shows the message.
        /// </summary>
        private void cbBHidden_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ed = sender as CheckBox;
            if (ed != null)
            {
                TransactionConfigurationBodyData selectedItem = (sender as CheckBox).DataContext as TransactionConfigurationBodyData;
                if (selectedItem != null)
                {
                    if (selectedItem.ConfigTypeId == 2 || selectedItem.ConfigTypeId == 6 || selectedItem.ConfigTypeId == 9 || selectedItem.ConfigTypeId == 10)
                    {
                        (sender as CheckBox).IsChecked = true;
                    }
                    else if (selectedItem.IsRequired)
                    {
                        (sender as CheckBox).IsChecked = false;
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "This is Required Field. You can't set as Hidden.");
                    }
                }
            }
        }

        #endregion New Events
    }
}
