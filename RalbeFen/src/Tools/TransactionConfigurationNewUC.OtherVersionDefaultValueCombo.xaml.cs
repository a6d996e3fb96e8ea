/*
 * Event handlers for the default-value combo boxes and group-value text boxes of the transaction
 * configuration grid, each reading its row as a TransactionConfigurationBodyData from the
 * control's DataContext. While the user types in a combo, the row's selected account groups, or
 * else its TypeId, decide which master list the helper ch filters suggestions from. When a branch,
 * location or transfer-to selection changes, the dependent lists are reloaded into fields on the
 * control. Other rows in screenConfigHeaderDataSource whose current choice is no longer in a
 * reloaded list are then cleared, so the cascade runs branch, then location, then bins. The text
 * box handlers work as a pair: MouseEnter stores the current text in defaultString, and LostFocus
 * puts it back when a required row that is hidden or read-only has no value.
 */
namespace RalbeFen.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
using MstTypeGroup = TalleTor.MstTypeGroup;

    public partial class TransactionConfigurationNewUC : UserControl, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Sends each typed character to one of the helper's filtering methods, and the first
        /// matching rule wins: selected header account groups first, then a fixed TypeId table,
        /// then the generic MstTypeId fallback. This method never sets e.Handled itself, so whether
        /// the keystroke is consumed depends on the helper that receives it.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            // Senders that are not ComboBoxes, and rows whose DataContext is not
            // TransactionConfigurationBodyData, are ignored.
            if (comboBox != null)
            {
                TransactionConfigurationBodyData headerData = comboBox.DataContext as TransactionConfigurationBodyData;
                if (headerData != null)
                {
                    // Only groups flagged Selected count, and Distinct drops repeated ids; for
                    // example, selected ids 4, 9, 4 give [4, 9]. The Count check is what decides
                    // the branch.
                    List<long> LedgerGroupList = headerData.HeaderAccountGroupsList.Where(x => x.Selected).Select(x => x.Id).Distinct().ToList();
                    if (LedgerGroupList != null && LedgerGroupList.Count > 0)
                    {
                        // Any selected group takes priority over TypeId, so a TypeId 1 row with
                        // groups chosen never reaches the AccountsGroup call below.
                        ch.PartyComboBoxPreviewTextInputNewForGroups(LedgerGroupList, comboBox, e);
                    }
                    else
                    {
                        // Each listed TypeId maps to a predefined MstTypeGroup, and the trailing
                        // codes name the cases; TypeIds 7 and 19 both resolve to the Branch master
                        // type.
                        if (headerData.TypeId == 1)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, headerData.CommonMstList);//C1
                        }
                        else if (headerData.TypeId == 2)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, headerData.CommonMstList);//C2
                        }
                        else if (headerData.TypeId == 3)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);//C3
                        }
                        else if (headerData.TypeId == 4)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);//C4
                        }
                        else if (headerData.TypeId == 5)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, headerData.CommonMstList);//CSP                            
                        }
                        else if (headerData.TypeId == 6)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);//CB
                        }
                        else if (headerData.TypeId == 7)//Branch
                        {
                            // Branch rows pass an MstTypeId and a MasterType instead of an
                            // MstTypeGroup.
                            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, headerData.CommonMstList, LandevelEnums.MasterType.Branch);
                        }
                        else if (headerData.TypeId == 11)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().IncomesAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);//I
                        }
                        else if (headerData.TypeId == 19)
                        {
                            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, headerData.CommonMstList, LandevelEnums.MasterType.Branch);//Branch
                        }
                        else if (headerData.TypeId == 22)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, headerData.CommonMstList);//CCSP
                        }
                        else if (headerData.TypeId == 23)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);
                        }
                        else if (headerData.TypeId == 24)
                        {
                            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);
                        }                        
                        else if (headerData.TypeId < System.Convert.ToInt32(LandevelEnums.MstTypeId.ConfigYesOrNo))
                        {
                            // A linear scan maps the integer back to an enum member. If no member
                            // has that value, typeEnum stays default(MstTypeId), the value 0.
                            LandevelEnums.MstTypeId typeEnum = default(LandevelEnums.MstTypeId);
                            foreach (LandevelEnums.MstTypeId mt in Enum.GetValues(typeof(LandevelEnums.MstTypeId)))
                            {
                                if (System.Convert.ToInt32(mt) == headerData.TypeId)
                                {
                                    typeEnum = mt;
                                    break;
                                }
                            }

                            // Cash rows get filtering that is aware of account groups; every other
                            // enum-backed type takes the else branch.
                            if (headerData.TypeId == System.Convert.ToInt32(LandevelEnums.MstTypeId.Cash))
                            {
                                if (headerData.HeaderSelectedAccountGroupsList.Count > 0)
                                {
                                    // Keeps only the header groups whose id also appears in
                                    // checkedGroupList, a field on the control, in header-list
                                    // order. For example, header groups 3, 5, 8 with checked ids
                                    // 5, 8, 12 give [5, 8].
                                    List<long> masterGroupList = new List<long>();
                                    foreach (var item in headerData.HeaderSelectedAccountGroupsList)
                                    {
                                        List<long> temp = checkedGroupList.Where(x => x.Equals(item.Id)).ToList();
                                        if(temp != null && temp.Count > 0)
                                        {
                                            masterGroupList.Add(item.Id);
                                        }
                                    }
                                    // If the helper returns null or no masters for those groups,
                                    // no filtering method is called for this keystroke.
                                    List<CommonMstData> allmstdata = ch.GetAllMastersBasedonGroupId(masterGroupList);
                                    if (allmstdata != null && allmstdata.Count > 0)
                                        ch.PartyComboBoxPreviewTextInputForGroupFiltering(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, allmstdata, LandevelEnums.MasterType.Cash);
                                }
                                else
                                {
                                    // When no header groups are selected, Cash falls back to the
                                    // whole CashAccountsGroup over the row's CommonMstList.
                                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, headerData.CommonMstList);//CA
                                }
                            }
                            else
                            {
                                // The remaining enum-backed types go through the customer-accounts
                                // helper, which receives the enum value resolved above.
                                ch.CustomerAccountsCommonMstFields_PreviewTextInput(comboBox, e, headerData.CommonMstList, typeEnum);
                            }
                        }
                    }
                }
            }
        }        

        #region SelectionChanged

        /// <summary>
        /// Keeps dependent rows consistent when an upstream selection changes. TypeId 7 reloads
        /// locations and rechecks rows 8, 9 and 16; TypeId 8 reloads bins and rechecks rows 9 and
        /// 16; TypeIds 19 and 20 do the same for rows 20 and 21. Nothing happens unless the row's
        /// CommonMst has Id &gt; 0, so clearing a selection leaves the lists and downstream rows as
        /// they were.
        /// </summary>
        private void newdgCACBDefaultValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            TransactionConfigurationBodyData headerData = comboBox.DataContext as TransactionConfigurationBodyData;

            if (headerData != null)
            {
                #region Location

                if (headerData.TypeId == 7)//LocationSelection(1101)
                {                   
                    if(headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        // Storage and transit bins are reset to empty here, and they stay empty
                        // unless a valid TypeId 8 row reloads them below; that emptiness is what
                        // clears every bin row when no location matches.
                        locationsList = new List<CommonMstData>();
                        storageBinsList = new List<CommonMstData>();
                        transitBinsList = new List<CommonMstData>();
                        locationsList = ch.GetLocationsListToARequiredBranch(headerData.CommonMst.Id);

                        // partyList is reloaded for the newly chosen branch; none of the other
                        // cases here touch it.
                        partyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, LandevelEnums.MasterType.Account, headerData.CommonMst);
                        
                        // Rows with TypeId 8 hold the location choice. Each one is checked against
                        // the branch's locations, and its id is then used as the location id for
                        // loading bins.
                        List<TransactionConfigurationBodyData> storageBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                        if (storageBinConfigHeaderData != null && storageBinConfigHeaderData.Count > 0)
                        {
                            foreach (var headerStorageBinData in storageBinConfigHeaderData)
                            {
                                // Worked example: with locations [10, 11], a TypeId 8 row holding
                                // 12 finds no match and is reset, while one holding 11 loads the
                                // bins of location 11. When there are several TypeId 8 rows, the
                                // last one that matches decides both bin lists.
                                List<CommonMstData> temp = locationsList.Where(x => x.Id.Equals(headerStorageBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    // The row is left with a new CommonMstData and an empty option
                                    // list rather than null, since the loops in this handler read
                                    // CommonMst.Id of every row they visit.
                                    headerStorageBinData.CommonMst = null;
                                    headerStorageBinData.CommonMst = new CommonMstData();
                                    headerStorageBinData.CommonMstList = new List<CommonMstData>();
                                }
                                else
                                {
                                    storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerStorageBinData.CommonMst.Id);
                                    transitBinsList = ch.GetOnlyTransitBins(headerStorageBinData.CommonMst.Id);
                                }
                            }
                        }

                        // Transit-from rows (TypeId 9) must be among the storage bins. If no
                        // TypeId 8 row matched above, storageBinsList is empty and every TypeId 9
                        // row is cleared.
                        List<TransactionConfigurationBodyData> transitFromBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(9)).ToList();
                        if (transitFromBinConfigHeaderData != null && transitFromBinConfigHeaderData.Count > 0)
                        {
                            foreach(var headerTransitFromBinData in transitFromBinConfigHeaderData)
                            {
                                List<CommonMstData> temp = storageBinsList.Where(x => x.Id.Equals(headerTransitFromBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerTransitFromBinData.CommonMst = null;
                                    headerTransitFromBinData.CommonMst = new CommonMstData();
                                    headerTransitFromBinData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }

                        // Transit-to rows (TypeId 16) are checked only against the transit bins,
                        // not against all storage bins.
                        List<TransactionConfigurationBodyData> transitToBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(16)).ToList();
                        if (transitToBinConfigHeaderData != null && transitToBinConfigHeaderData.Count > 0)
                        {
                            foreach (var headerTransitToBinData in transitToBinConfigHeaderData)
                            {
                                List<CommonMstData> temp = transitBinsList.Where(x => x.Id.Equals(headerTransitToBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerTransitToBinData.CommonMst = null;
                                    headerTransitToBinData.CommonMst = new CommonMstData();
                                    headerTransitToBinData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }

                #endregion

                else if (headerData.TypeId == 8)//StorageBinSelection(1102)
                {                   
                    // This runs the same downstream recheck as the branch case, one level lower,
                    // with this row's own selection used as the location id.
                    if(headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        storageBinsList = new List<CommonMstData>();
                        transitBinsList = new List<CommonMstData>();
                        // Here both bin lists come straight from the selected location, so rows 9
                        // and 16 are checked against that location alone, regardless of other
                        // TypeId 8 rows.
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData.CommonMst.Id);
                        transitBinsList = ch.GetOnlyTransitBins(headerData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> transitFromBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(9)).ToList();
                        if (transitFromBinConfigHeaderData != null && transitFromBinConfigHeaderData.Count > 0)
                        {
                            foreach (var headerTransitFromBinData in transitFromBinConfigHeaderData)
                            {
                                List<CommonMstData> temp = storageBinsList.Where(x => x.Id.Equals(headerTransitFromBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerTransitFromBinData.CommonMst = null;
                                    headerTransitFromBinData.CommonMst = new CommonMstData();
                                    headerTransitFromBinData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }

                        List<TransactionConfigurationBodyData> transitToBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(16)).ToList();
                        if (transitToBinConfigHeaderData != null && transitToBinConfigHeaderData.Count > 0)
                        {
                            foreach (var headerTransitToBinData in transitToBinConfigHeaderData)
                            {
                                List<CommonMstData> temp = transitBinsList.Where(x => x.Id.Equals(headerTransitToBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerTransitToBinData.CommonMst = null;
                                    headerTransitToBinData.CommonMst = new CommonMstData();
                                    headerTransitToBinData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }

                else if (headerData.TypeId == 19)//TransferTo Branch
                {
                    // The transfer-to side mirrors the branch case, using toLocationList for rows
                    // 20 and toStorageBinsList for rows 21. The bin rows 9 and 16 and the
                    // source-side lists are not touched.
                    if (headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        toLocationList = new List<CommonMstData>();
                        // toStorageBinsList stays empty unless a valid TypeId 20 row reloads it,
                        // so in that case every TypeId 21 row below is cleared.
                        toStorageBinsList = new List<CommonMstData>();
                        toLocationList = ch.GetLocationsListToARequiredBranch(headerData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> toLocationConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(20)).ToList();
                        if (toLocationConfigHeaderData != null && toLocationConfigHeaderData.Count > 0)
                        {
                            foreach (var headerLocationData in toLocationConfigHeaderData)
                            {
                                List<CommonMstData> temp = toLocationList.Where(x => x.Id.Equals(headerLocationData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerLocationData.CommonMst = null;
                                    headerLocationData.CommonMst = new CommonMstData();
                                    headerLocationData.CommonMstList = new List<CommonMstData>();
                                }
                                else
                                {
                                    // With several TypeId 20 rows, the last matching one decides
                                    // which bins the TypeId 21 rows are checked against.
                                    toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerLocationData.CommonMst.Id);
                                }
                            }
                        }

                        List<TransactionConfigurationBodyData> toStorageBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(21)).ToList();
                        if (toStorageBinConfigHeaderData != null && toStorageBinConfigHeaderData.Count > 0)
                        {
                            foreach (var headerStorageBinData in toStorageBinConfigHeaderData)
                            {
                                List<CommonMstData> temp = toStorageBinsList.Where(x => x.Id.Equals(headerStorageBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerStorageBinData.CommonMst = null;
                                    headerStorageBinData.CommonMst = new CommonMstData();
                                    headerStorageBinData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }

                else if (headerData.TypeId == 20)//TransferTo Location
                {
                    if (headerData.CommonMst != null && headerData.CommonMst.Id > 0)
                    {
                        toStorageBinsList = new List<CommonMstData>();
                        // Bins come directly from this row's selected location, replacing whatever
                        // the branch case loaded earlier.
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData.CommonMst.Id);

                        List<TransactionConfigurationBodyData> toStorageBinConfigHeaderData = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(21)).ToList();
                        if (toStorageBinConfigHeaderData != null && toStorageBinConfigHeaderData.Count > 0)
                        {
                            foreach (var headerStorageBinData in toStorageBinConfigHeaderData)
                            {
                                List<CommonMstData> temp = toStorageBinsList.Where(x => x.Id.Equals(headerStorageBinData.CommonMst.Id)).ToList();
                                if (temp != null && temp.Count == 0)
                                {
                                    headerStorageBinData.CommonMst = null;
                                    headerStorageBinData.CommonMst = new CommonMstData();
                                    headerStorageBinData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }                
            }
        }

        #endregion

        #region LostFocus

        /// <summary>
        /// Requires a value on required rows that the user cannot edit. If such a row has none, the
        /// box reverts to the text captured on MouseEnter and an error message is shown.
        /// </summary>
        private void newtxtConfigGroupValue_LostFocus(object sender, RoutedEventArgs e)
        {
            CustomTextBox customTextBox = sender as CustomTextBox;
            if (customTextBox != null)
            {
                TransactionConfigurationBodyData headerData = customTextBox.DataContext as TransactionConfigurationBodyData;
                if (headerData != null)
                {
                    if (headerData.IsRequired == true)
                    {
                        // Only rows that are required and also hidden or read-only are checked;
                        // editable required rows pass through unchecked.
                        if (headerData.IsHidden == true || headerData.IsReadOnly == true)
                        {
                            string temp = string.Empty;
                            // A value counts as present if CommonMst.Id is above 0, otherwise if
                            // Name is not empty. For example, a row with Id 0 and a Name set still
                            // passes, while a null CommonMst always fails.
                            if (headerData.CommonMst != null)
                            {
                                if (headerData.CommonMst.Id > 0)
                                    temp = headerData.CommonMst.Id.ToString();
                                else if (!string.IsNullOrEmpty(headerData.CommonMst.Name))
                                    temp = headerData.CommonMst.Name;
                            }
                            if (string.IsNullOrEmpty(temp))
                            {
                                (sender as CustomTextBox).Text = defaultString;
                                // The message is shown after the revert, so the box already shows
                                // the earlier text when the error appears.
                                msh.MessageBox(LandevelEnums.MessageType.Error, "Please Uncheck Required or Hidden / Read Only.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This runs on every hover, not only before editing, so it overwrites defaultString with
        /// whatever the box shows at that moment, including text already edited. The sender is cast
        /// without a null check, so the handler expects only CustomTextBox senders.
        /// </summary>
        private void newtxtConfigGroupValue_MouseEnter(object sender, MouseEventArgs e)
        {
            defaultString = (sender as CustomTextBox).Text;
        }

        #endregion
    }
}
