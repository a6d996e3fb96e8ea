/*
 * Event handlers for the rows of a transaction-configuration grid, where each row's DataContext is
 * a TransactionConfigurationBodyData. The Loaded handlers lock or preset the Required, ReadOnly
 * and Hidden checkboxes according to the row's ConfigTypeId. The Checked handlers undo
 * combinations that conflict with Required and show a message through msh. The default-value combo
 * handlers send typed text and key presses to ch methods, choosing the method from the row's
 * selected account groups or its TypeId. GetToStorageBinsListForTheSelectedLocation fills the
 * shared toStorageBinsList field, and the combo code also reads the class fields checkedGroupList
 * and screenConfigHeaderDataSource.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.Tools;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        #region methods
        /// <summary>
        /// Fills toStorageBinsList from the first entry whose TypeId is 20. Only that entry's
        /// CommonMst.Id is passed on, and only when the Id is greater than zero; in every other
        /// case the field keeps its previous value.
        /// </summary>
        private void GetToStorageBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            // The header source takes priority. When it holds any rows, localDataSource is never
            // consulted, even if none of the header rows has TypeId 20.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> tempList = screenConfigHeaderDataSource
                    .Where(x => x.TypeId.Equals(20))
                    .ToList();
                if (tempList != null && tempList.Count > 0)
                {
                    // Only the first match is used. With matching Ids 8 and 15 in that order, only
                    // 8 is looked up.
                    if (tempList[0].CommonMst != null && tempList[0].CommonMst.Id > 0)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(tempList[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // This branch runs only when screenConfigHeaderDataSource is null or empty, and it
                // applies the same first-match rule to the caller's list.
                List<TransactionConfigurationBodyData> tempList = localDataSource
                    .Where(x => x.TypeId.Equals(20))
                    .ToList();
                if (tempList != null && tempList.Count > 0)
                {
                    if (tempList[0].CommonMst != null && tempList[0].CommonMst.Id > 0)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(tempList[0].CommonMst.Id);
                }
            }
        }
        #endregion

        #region CheckBox Events
        /// <summary>
        /// Fixes the Required checkbox when it loads. Config types 1, 2 and 6 are forced checked
        /// and locked. Types 3, 4 and 7 are locked at whatever value is bound. All other types stay
        /// editable. The row's DataContext must be a TransactionConfigurationBodyData, because
        /// header is used without a null check.
        /// </summary>
        private void cbBRequired_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox selectedCheckBoxItem = sender as CheckBox;
            TransactionConfigurationBodyData header = selectedCheckBoxItem.DataContext as TransactionConfigurationBodyData;

            if (header.ConfigTypeId == 1 /*RecordHeader*/ || header.ConfigTypeId == 2 /*RecordAcBranch*/ || header.ConfigTypeId == 6 /*RecordExcBranch*/)
            {
                ((sender as CheckBox).IsEnabled) = false;
                ((sender as CheckBox).IsChecked) = true;
            }
            else if (header.ConfigTypeId == 3 /*RecordAcessingLocation*/ || header.ConfigTypeId == 4 /*ExceptionLocation*/ || header.ConfigTypeId == 7/*HideAllBranchOrLocations*/)
            {
                ((sender as CheckBox).IsEnabled) = false;
            }
        }

        /// <summary>
        /// Type 1 is only locked, keeping its bound value. Types 3, 7 and 10 are locked and forced
        /// checked, so those rows are always read-only.
        /// </summary>
        private void cbBReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox selectedCheckBoxItem = sender as CheckBox;
            TransactionConfigurationBodyData header = selectedCheckBoxItem.DataContext as TransactionConfigurationBodyData;

            if (header.ConfigTypeId == 1 /*RecordHeader*/)
            {
                ((sender as CheckBox).IsEnabled) = false;
            }
            else if (header.ConfigTypeId == 3 /*RecordAcessingLocation*/ || header.ConfigTypeId == 7/*HideAllBranchOrLocations*/)
            {
                ((sender as CheckBox).IsEnabled) = false;
                ((sender as CheckBox).IsChecked) = true;
            }
            else if (header.ConfigTypeId == 10 /*RecordHeaderForMenuLevels*/)
            {
                ((sender as CheckBox).IsEnabled) = false;
                ((sender as CheckBox).IsChecked) = true;
            }
        }

        /// <summary>
        /// Type 1 is locked. For types 5, 6, 7 and 10, IsChecked is set from the data object's
        /// IsHidden flag rather than left to the binding, and the checkbox stays editable.
        /// </summary>
        private void cbBHidden_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox selectedCheckBoxItem = sender as CheckBox;
            TransactionConfigurationBodyData header = selectedCheckBoxItem.DataContext as TransactionConfigurationBodyData;

            if (header.ConfigTypeId == 1 /*RecordHeader*/)
            {
                ((sender as CheckBox).IsEnabled) = false;
            }
            else if (header.ConfigTypeId == 5 /*RequiredLocation*/ || header.ConfigTypeId == 6 /*RecordExcBranch*/
                  || header.ConfigTypeId == 7 /*HideAllBranchOrLocations*/ || header.ConfigTypeId == 10 /*RecordHeaderForMenuLevels*/)
            {
                // Sets IsChecked both ways, so a stale checked state is cleared when IsHidden is
                // false.
                if (header.IsHidden) (sender as CheckBox).IsChecked = true;
                else (sender as CheckBox).IsChecked = false;
            }
        }

        /// <summary>
        /// Rejects a Required tick on a row that is already hidden or read-only. The check applies
        /// only to config types 0, 3, 5 and 7; rows of other types may be Required together with
        /// Hidden or ReadOnly.
        /// </summary>
        private void cbBRequired_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox selectedCheckBoxItem = sender as CheckBox;
            TransactionConfigurationBodyData header = selectedCheckBoxItem.DataContext as TransactionConfigurationBodyData;

            // Example: a type 0 row with IsReadOnly true is unticked at once and the message is
            // shown. The same row with type 2 keeps the tick.
            if ((header.IsHidden || header.IsReadOnly) && (header.ConfigTypeId == 0 ||
               header.ConfigTypeId == 3 || header.ConfigTypeId == 7 || header.ConfigTypeId == 5))
            {
                (sender as CheckBox).IsChecked = false;
                // display message
                msh.MessageBox(MessageType.Message, "This field is Hidden/ReadOnly. You can't set as Required.");
            }
        }

        /// <summary>
        /// Types 2, 6, 9 and 10 are kept checked and skip the Required test entirely. Any other
        /// type is unticked with a message when the row is already Required, so Hidden and Required
        /// cannot both be set on those types.
        /// </summary>
        private void cbBHidden_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox selectedCheckBoxItem = sender as CheckBox;
            TransactionConfigurationBodyData header = selectedCheckBoxItem.DataContext as TransactionConfigurationBodyData;

            if (header.ConfigTypeId == 2 /*RecordAcBranch*/ || header.ConfigTypeId == 6 /*RecordExcBranch*/ || header.ConfigTypeId == 9 /*RecordAcBranchForMenuLevel*/ || 
                header.ConfigTypeId == 10 /*RecordHeaderForMenuLevels*/)
            {
                (sender as CheckBox).IsChecked = true;
            }
            else if (header.IsRequired)
            {
                (sender as CheckBox).IsChecked = false;
                // display message
                msh.MessageBox(MessageType.Message, "This is Required Field. You can't set as Hidden.");
            }
        }

        /// <summary>
        /// Follows the same pattern as the Hidden handler, with a wider list of types kept checked:
        /// 2, 3, 6, 7, 9 and 10. For any other type, ReadOnly is refused while IsRequired is true.
        /// </summary>
        private void cbBReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox selectedCheckBoxItem = sender as CheckBox;
            TransactionConfigurationBodyData header = selectedCheckBoxItem.DataContext as TransactionConfigurationBodyData;

            if (header.ConfigTypeId == 2 /*RecordAcBranch*/ || header.ConfigTypeId == 3 /*RecordAcessingLocation*/ || header.ConfigTypeId == 6 /*RecordExcBranch*/
                || header.ConfigTypeId == 7 /*HideAllBranchOrLocations*/ || header.ConfigTypeId == 9 /*RecordAcBranchForMenuLevel*/
                || header.ConfigTypeId == 10 /*RecordHeaderForMenuLevels*/)
            {
                (sender as CheckBox).IsChecked = true;
            }
            else if (header.IsRequired)
            {
                (sender as CheckBox).IsChecked = false;
                // display message
                msh.MessageBox(MessageType.Message, "This is Required Field. You can't set as ReadOnly.");
            }
        }
        #endregion


        #region Master ComboBox Documents

        /// <summary>
        /// Routes text typed into a row's default-value combo to a ch method. When any account
        /// group is selected on the row, that selection decides the route. Otherwise the row's
        /// TypeId picks a MstTypeGroup and master kind. A TypeId at or above the numeric value of
        /// MstTypeId.ItemsId_1102 that has no explicit branch reaches no call, so the input is not
        /// handled here.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                TransactionConfigurationBodyData localDataSource = comboBox.DataContext as TransactionConfigurationBodyData;
                if (localDataSource != null)
                {
                    // Distinct removes repeats. Selected Ids 4, 4 and 9 give checkedList [4, 9].
                    // HeaderAccountGroupsList must not be null, because Where is called on it
                    // directly.
                    List<long> checkedList = localDataSource.HeaderAccountGroupsList.Where(x => x.Selected).Select(x => x.Id).Distinct().ToList();

                    // Any selected group overrides the TypeId routing below, whatever the TypeId
                    // is.
                    if (checkedList != null && checkedList.Count > 0)
                    {
                        ch.PartyComboBoxPreviewTextInputNewForGroups(checkedList, comboBox, e);
                    }
                    else
                    {
                        // Most TypeIds map to a MstTypeGroup property paired with
                        // MasterType.GroupWiseCommonMst. For example, TypeId 3 uses
                        // NonPartiesAccountsGroup. TypeIds 7 and 19 instead pass
                        // MstTypeId.ItemsId_1101 with MasterType.CommonMstByController.
                        if (localDataSource.TypeId == 1)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 2)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 3)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 4)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 5)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 6)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 7)
                        {
                            ch.comboCommonMstPreviewTextInput(MstTypeId.ItemsId_1101, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.CommonMstByController);
                        }
                        else if (localDataSource.TypeId == 11)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().IncomesAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 19)
                        {
                            ch.comboCommonMstPreviewTextInput(MstTypeId.ItemsId_1101, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.CommonMstByController);
                        }
                        else if (localDataSource.TypeId == 22)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 23)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId == 24)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                        }
                        else if (localDataSource.TypeId < Convert.ToInt32(MstTypeId.ItemsId_1102))
                        {
                            // Accounts General
                            MstTypeId masterTypeId = default(MstTypeId);
                            // Looks for the MstTypeId member whose integer value equals TypeId.
                            // When no member matches, masterTypeId stays default(MstTypeId) and is
                            // passed on as that value.
                            foreach (MstTypeId typeId in Enum.GetValues(typeof(MstTypeId)))
                            {
                                if (Convert.ToInt32(typeId) == localDataSource.TypeId)
                                {
                                    masterTypeId = typeId;
                                    break;
                                }
                            }

                            // TypeId 1005 has its own path and does not use masterTypeId. Every
                            // other TypeId in this range goes to
                            // CustomerAccountsCommonMstFields_PreviewTextInput.
                            if (localDataSource.TypeId == 1005)
                            {
                                if (localDataSource.HeaderSelectedAccountGroupsList.Count > 0)
                                {
                                    // Keeps only the header-selected group Ids that also appear in
                                    // checkedGroupList, in header order. Header Ids [10, 11, 12]
                                    // with checkedGroupList [11, 12, 40] give [11, 12]. A repeated
                                    // header Id is added again. HeaderSelectedAccountGroupsList
                                    // must not be null, since Count is read before the loop.
                                    List<long> tempGroupList = new List<long>();
                                    foreach (SectionSelectionCommonMstData tdata in localDataSource.HeaderSelectedAccountGroupsList)
                                    {
                                        List<long> checkedGroupListId = checkedGroupList.Where(x => x.Equals(tdata.Id)).ToList();
                                        if (checkedGroupListId != null && checkedGroupListId.Count > 0)
                                        {
                                            tempGroupList.Add(tdata.Id);
                                        }

                                    }

                                    // The call runs even when tempGroupList is empty. If it
                                    // returns null or no rows, the typed text is not passed to any
                                    // handler.
                                    List<CommonMstData> accountsMasterData = ch.GetAllMastersBasedonGroupId(tempGroupList);
                                    if (accountsMasterData != null && accountsMasterData.Count > 0)
                                        ch.PartyComboBoxPreviewTextInputForGroupFiltering(new MstTypeGroup().CashAccountsGroup, 
                                            sender as ComboBox, e, accountsMasterData, MasterType.GroupFilteredCommonMst);
                                }
                                else
                                {
                                    // With no header-selected groups, TypeId 1005 falls back to
                                    // the plain CashAccountsGroup lookup over the row's
                                    // CommonMstList.
                                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, localDataSource.CommonMstList, MasterType.GroupWiseCommonMst);
                                }
                            }
                            else
                                ch.CustomerAccountsCommonMstFields_PreviewTextInput(comboBox, e, localDataSource.CommonMstList, masterTypeId);
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Handles key presses for rows with TypeId 60 only. It passes MstTypeId.ItemsId_1119,
        /// MasterType.StorageBinsByController and a final argument of 0 to
        /// ComboMastersPreviewKeyDown. Other rows and non-combo senders are ignored.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                TransactionConfigurationBodyData localDataSource = comboBox.DataContext as TransactionConfigurationBodyData;
                if (localDataSource != null)
                {
                    // Only TypeId 60 is handled here, so key presses on other combos keep their
                    // default behaviour.
                    if (localDataSource.TypeId == 60)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.ItemsId_1119, (sender as ComboBox), e, localDataSource.CommonMstList, MasterType.StorageBinsByController, 0);
                    }

                }
            }
        }
        #endregion
    }
}
