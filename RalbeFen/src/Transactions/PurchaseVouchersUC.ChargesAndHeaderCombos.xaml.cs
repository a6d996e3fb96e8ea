/*
 * Fills the purchase voucher's charges and deductions grid from a saved header XElement, and
 * handles the header combo boxes for branch, location, party, party aliases, executive and contra
 * account. All handlers share _viewModel: its _headerData holds the header selections,
 * _bodyDataSource holds the body rows, and the various lists feed the combos. A header selection
 * is either copied into every body row or used to reload the lists and combos that depend on it.
 * The flags isParty, isPartyAlias and isPartyAliasCode are set around each cross-update between
 * the party combo and its alias combos. This stops a change from being pushed back to the combo it
 * came from. Keyboard and text-input handlers hand their work to the ch calls. Login options
 * choose the master group, and a non-null combo Tag selects the path that uses a configured group
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Xml.XPath;
using DevExpress.Xpf.Grid;

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using DevExpress.Xpf.Core;
using RalbeFen.Masters;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;



namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        #region Set Values To Charges from Header Data

        /// <summary>
        /// Rebuilds _chargesDeductionDataSource from the last child of headerXEle. Only elements
        /// two levels below that child that are named ChargesDeductionsData become rows. For
        /// example, if headerXEle has children A, B and C, only C's grandchildren are read.
        /// AccountId, Charges, Deductions, ExecutiveId and LineInfo are read without a null check,
        /// so each row element must carry them. SHEdCess, VATRate, CSTRate and EdCessRate are
        /// optional. If headerXEle has no children, the collection is left empty and no blank row
        /// is added.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // Clearing first means repeated loads replace the grid contents instead of appending
            // to them.
            _viewModel._chargesDeductionDataSource.Clear();

            List<XElement> headerXList = headerXEle.Elements().ToList();
            if (headerXList != null && headerXList.Count > 0)
            {
                // Index of the last header child; only that child is searched for charge rows.
                int count = headerXList.Count - 1;

                // Wrapping the child in a new Charges element means the outer loop yields exactly
                // that one child, and the inner loop then walks its grandchildren.
                XElement headerXList1 = new XElement("Charges", headerXList[count]);

                foreach (var XEle1 in headerXList1.Elements())
                {
                    foreach (var XEle in XEle1.Elements().Elements())
                    {
                        if (XEle.Name.ToString() == "ChargesDeductionsData")
                        {
                            // Each row is created from the current header date, exchange rate and
                            // tax class, so the header must be loaded before this runs.
                            ChargesDeductionData mdata = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1");
                            mdata.Account = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AccountId").Value);

                            // The SHEdCess attribute, when present, becomes the row's Percentage;
                            // when absent, Percentage keeps the constructor's value.
                            if (XEle.Attribute("SHEdCess") != null) mdata.Percentage = Convert.ToDecimal(XEle.Attribute("SHEdCess").Value);

                            // Convert.ToDecimal parses with the current culture, so the stored
                            // text must match that culture's number format.
                            mdata.Charges = Convert.ToDecimal(XEle.Attribute("Charges").Value);
                            mdata.Deductions = Convert.ToDecimal(XEle.Attribute("Deductions").Value);

                            if (XEle.Attribute("VATRate") != null) mdata.VATRate = Convert.ToDecimal(XEle.Attribute("VATRate").Value);
                            if (XEle.Attribute("CSTRate") != null) mdata.CSTRate = Convert.ToDecimal(XEle.Attribute("CSTRate").Value);
                            if (XEle.Attribute("EdCessRate") != null) mdata.CessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);

                            // The first executive in ExecutiveList whose Id equals ExecutiveId is
                            // used. If none matches, the row's Executive is left as the
                            // constructor set it.
                            List<CommonMstData> selExecutive = _viewModel.ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("ExecutiveId").Value))).ToList();
                            if (selExecutive != null && selExecutive.Count > 0)
                            {
                                mdata.Executive = selExecutive[0];
                            }
                            mdata.LineInfo = XEle.Attribute("LineInfo").Value;

                            _viewModel._chargesDeductionDataSource.Add(mdata);
                        }
                    }
                }

                // One blank row, built with the same header values, is always appended after the
                // loaded rows so the grid has an empty line to type into.
                _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
            }
        }

        #endregion ends here

        /// <summary>
        /// A chosen location (Id above zero) is copied into every body row. Otherwise the combo is
        /// rebound to the full LocationList. Storage bins and transit bins are reloaded in both
        /// cases, because both depend on the branch and location.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (var bodyItem in _viewModel._bodyDataSource)
                {
                    bodyItem.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                // Setting ItemsSource to null before reassigning it forces the combo to rebind,
                // even when LocationList is the same list object.
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }

            GetStorageBinsList();

            TransitBinsList();
        }

        /// <summary>
        /// Loads the transit bins for the selected location into TransitBinList and
        /// comboTransitBin. Nothing is changed unless both branch and location have an Id above
        /// zero, so otherwise the previous list stays in place.
        /// </summary>
        private void TransitBinsList()
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Location != null
                && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                // The request sent is a Location element holding one LocationData element, with
                // the location Id as its LocationId attribute.
                XElement xEle = new XElement("Location", new XElement("LocationData", new XAttribute("LocationId", _viewModel._headerData.Location.Id)));
                string returnResult = dch.GetResultFromDataBase(SPName.SpGetTransitBinList.ToString(), xEle, TransType.TempInsert.ToString());

                // An empty or null result gives an empty bin list rather than keeping the old one.
                if (!string.IsNullOrEmpty(returnResult))
                {
                    XElement xEle1 = cmh.ConvertStringToXElement(returnResult);
                    if (xEle1 != null && xEle1.HasElements)
                    {
                        // Each child element of the result must carry a MstId attribute; its value
                        // is resolved to a master record through ListHelper.GetCommonMstData.
                        foreach (var ele in xEle1.Elements())
                        {
                            CommonMstData mdData = new CommonMstData();
                            mdData = new ListHelper().GetCommonMstData(ele.Attribute("MstId").Value);

                            mstDataList.Add(mdData);
                        }
                    }


                    // This assignment also runs when the parsed result is null or has no children,
                    // in which case the list assigned is empty.
                    _viewModel.TransitBinList = mstDataList;
                }
                else
                {
                    _viewModel.TransitBinList = new List<CommonMstData>();
                }

                comboTransitBin.ItemsSource = _viewModel.TransitBinList;
            }
        }

        /// <summary>
        /// Uses the same pattern as the location handler. A chosen executive (Id above zero) is
        /// copied into every body row; otherwise dgComboExecutive is rebound to the full
        /// ExecutiveList.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (var bodyItem in _viewModel._bodyDataSource)
                {
                    bodyItem.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        /// <summary>
        /// The round-off account is reset from the login session first. Then each body row
        /// re-derives its purchase account from its product's preferences. That happens whether or
        /// not a contra account is currently selected.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (var bodyItem in _viewModel._bodyDataSource)
                {
                    // bodyItem.Product is dereferenced here, so every row in _bodyDataSource must
                    // have a Product.
                    ItemPreferencesData itemPrefernce = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(bodyItem.Product.Id);
                    bodyItem.SetPurchaseAccountWhenProductChanged(itemPrefernce);
                }
            }
            else
            {
                foreach (var bodyItem in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData itemPrefernce = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(bodyItem.Product.Id);
                    bodyItem.SetPurchaseAccountWhenProductChanged(itemPrefernce);
                }
            }
        }

        /// <summary>
        /// Changing the party first clears pending data tied to the previous branch or party. It
        /// then syncs the alias and alias-code combos, and finally applies the party's own tax
        /// class when that option is enabled.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();

            if (LoginUserOptions.EnableMasterAlias)
            {
                // isPartyAlias is true only while comboPartyAlias_SelectionChanged is assigning
                // Party. That way a party change that came from the alias combo is not written
                // back to it.
                if (isPartyAlias == false)
                {
                    // While isParty is true, the alias handlers skip their update. If the alias
                    // assignment raises their SelectionChanged during this call, they do not
                    // assign Party again.
                    isParty = true;
                    _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                    isParty = false;
                }
            }

            // The alias-code sync does not depend on EnableMasterAlias; it runs whenever the
            // change did not come from the alias-code combo.
            if (isPartyAliasCode == false)
            {
                isParty = true;
                _viewModel._headerData.PartyAliasCode = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAliasCode, _viewModel._headerData.Party, _viewModel.PartyAliasCodeList, true);
                isParty = false;

            }

            // Party-wise tax class applies only when a party with an Id above zero is selected;
            // with no party, the current TaxClass is kept.
            if (LoginUserOptions.EnablePartyWiseTaxClassesInPurchase)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);

                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        // The preferred tax class is looked up in TaxClassList so that the
                        // instance assigned is the one held by the list.
                        List<CommonMstData> selTaxClass = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (selTaxClass != null && selTaxClass.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = selTaxClass[0];
                        }
                        else
                        {
                            // Assigning null before TaxClassForConfiguration means the property
                            // goes through a real change even when the fallback equals the current
                            // value.
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        // The same fallback is used when the party has no preferences or no tax
                        // class in them.
                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
        }

        /// <summary>
        /// A branch change clears pending data, then reloads the locations for that branch and the
        /// storage bins. With branch-wise financial accounts enabled, it also reloads the party and
        /// contra account lists for the new branch. Transit bins are not reloaded here; they follow
        /// the location change instead.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();

            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                // With no branch selected, the location list is emptied rather than left showing
                // the previous branch's locations.
                _viewModel.LocationList = new List<CommonMstData>();
            }

            comboLocation.ItemsSource = _viewModel.LocationList;

            GetStorageBinsList();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                // The party list is rebuilt only when no configured party exists
                // (PartyForConfiguration Id of zero) and comboParty has no Tag. A tagged combo is
                // served by the configured group list in the key handlers instead.
                if (_viewModel._headerData.PartyForConfiguration != null && _viewModel._headerData.PartyForConfiguration.Id == 0)
                {
                    if (comboParty.Tag == null)
                    {
                        // ShowOnlySuppliersInPurchase selects the supplier group instead of the
                        // wider parties group. Both groups include cash, bank and OD accounts.
                        if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Accounts, _viewModel._headerData.Branch);
                        else
                            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Accounts, _viewModel._headerData.Branch);

                        comboParty.ItemsSource = _viewModel.PartyList;
                    }
                }

                // The same rule as for the party list applies: reload only when there is no
                // configured contra account and comboContraAccount has no Tag.
                if (_viewModel._headerData.ContraAccountForConfiguration != null && _viewModel._headerData.ContraAccountForConfiguration.Id == 0)
                {
                    if (comboContraAccount.Tag == null)
                    {
                        // With integrated inventory, the contra list also includes the inventory
                        // group; otherwise it is restricted to MstTypeId.PurchaseAccounts.
                        if (LoginUserOptions.EnableIntegratedInventory)
                            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Accounts, _viewModel._headerData.Branch);
                        else
                            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseAccounts, MasterType.Accounts, _viewModel._headerData.Branch);

                        comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
                    }
                }

                // When Import is 1, the new branch is also passed to ch.SetBranchWhenImporting.
                if (_viewModel._headerData.Import == 1)
                {
                    ch.SetBranchWhenImporting(_viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Used only when EnableMasterAlias is on. An alias chosen by the user sets Party.
        /// isPartyAlias is held true during that assignment so the party handler does not overwrite
        /// the alias.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias)
            {
                // Skipped while isParty is true, meaning this selection was made by
                // comboParty_SelectionChanged and must not set Party again.
                if (isParty == false)
                {
                    isPartyAlias = true;
                    _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                    isPartyAlias = false;
                }
            }
        }

        /// <summary>
        /// Sets Party from the chosen alias code. There is no option check, but the same isParty
        /// guard applies, and isPartyAliasCode is held true during the assignment.
        /// </summary>
        private void comboPartyAliasCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isParty == false)
            {
                isPartyAliasCode = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAliasCode, _viewModel.PartyList, false);
                isPartyAliasCode = false;
            }
        }

        /// <summary>
        /// Only the Return key is handled. The sender, the header panel wpHeader and the body grid
        /// dgBody are passed to ch.HeaderKeyDownEventForFocusToNextControl; other keys pass through
        /// untouched.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, this.wpHeader, this.dgBody);
            }
        }


        /// <summary>
        /// Typing in the contra combo is routed one of four ways. EnableIntegratedInventory picks
        /// the account group. A non-null Tag picks the configured-group path (MasterType.Auto with
        /// tch.PrepareConfiguredGroupList); otherwise the branch-filtered path with
        /// ContraAccountList is used. A sender that is not a ComboBox is ignored.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox currentCombo = sender as ComboBox;
            if (currentCombo != null)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    if (currentCombo.Tag != null)
                    {
                        ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                    }
                }
                else
                {
                    if (currentCombo.Tag != null)
                    {
                        ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PurchaseAccounts, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                    }
                }
            }
        }

        /// <summary>
        /// Branch typing always searches BranchList with MasterType.Company; there are no option or
        /// Tag branches here.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Company);
        }

        /// <summary>
        /// Uses the same two-by-two choice as contra typing. ShowOnlySuppliersInPurchase picks
        /// supplier or all-party groups, and the combo Tag picks the configured-group path or the
        /// branch-filtered PartyList path.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox currentCombo = sender as ComboBox;
            if (currentCombo != null)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    if (currentCombo.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                    }
                }
                else
                {
                    if (currentCombo.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                    }
                }
            }
        }

        /// <summary>
        /// Key presses in the contra combo follow the same two-by-two choice. Without integrated
        /// inventory, the group passed is MstTypeGroup().PurchaseAccountsGroup.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox currentCombo = sender as ComboBox;
            if (currentCombo != null)
            {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    if (currentCombo.Tag != null)
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                    else
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                }
                else
                {
                    if (currentCombo.Tag != null)
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                    else
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// The product search mode depends on the header. DNIP is checked first, so it wins when
        /// both DNIP and NonInventory are 1. In each mode, a non-empty parent Id list from the body
        /// rows selects the parent-filtered master type. An empty list falls back to ProductList
        /// with the mode's own master type and 0.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<long> mstParetIdList = GetBodyProductParentIdList();

            if (_viewModel._headerData.DNIP == 1)
            {
                if (mstParetIdList != null && mstParetIdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Items, sender as ComboBox, e, MasterType.DNIPItems, mstParetIdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemsAndGroups, 0);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (mstParetIdList != null && mstParetIdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Items, sender as ComboBox, e, MasterType.NonInventoryItems, mstParetIdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductList, MasterType.NonInventories, 0);
            }
            else
            {
                if (mstParetIdList != null && mstParetIdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Items, sender as ComboBox, e, MasterType.Auto, mstParetIdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductList, MasterType.Accounts, 0);
            }
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Company, 0);
        }

        /// <summary>
        /// Focus and preloading happen only when constructorOpen is true and
        /// ProductComboBox.accoountWindowOpened is false. The KeyUp handler is attached each time
        /// this Loaded event runs, whether or not those conditions hold.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmbAlias = sender as ComboBox;
            if (cmbAlias != null)
            {
                if (constructorOpen == true && ProductComboBox.accoountWindowOpened == false)
                {
                    cmbAlias.Focus();

                    // The row's data is taken from the combo's DataContext; when that is not a
                    // PurchaseVouchersBodyData nothing is preloaded.
                    PurchaseVouchersBodyData bData = cmbAlias.DataContext as PurchaseVouchersBodyData;
                    if (bData != null)
                    {
                        List<CommonMstData> top50MstDataList = new List<CommonMstData>();

                        // The master list from GetTop50MastersFromDataBase is fetched only for a
                        // row with no alias yet (Id of zero). Rows that already have an alias get
                        // an empty list. bData.ProductAlias must not be null.
                        if (bData.ProductAlias.Id == 0)
                        {
                            top50MstDataList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Items, MasterType.PurchaseVouchersProductAlias);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmbAlias, bData.ProductAlias, _viewModel.ProductAliasList, top50MstDataList);
                    }
                }


                cmbAlias.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        /// <summary>
        /// Typing in a product alias combo searches ProductAliasList with
        /// MasterType.PurchaseVouchersProductAlias and 0.
        /// </summary>
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.PurchaseVouchersProductAlias, 0);
        }

        /// <summary>
        /// Key presses in a product alias combo use the same list, type and 0 as typing does.
        /// </summary>
        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.PurchaseVouchersProductAlias, 0);
        }

        #region For Login User Master Preference Options

        /// <summary>
        /// Typing in the party alias combo uses the supplier or all-party group according to
        /// ShowOnlySuppliersInPurchase. It searches PartyList with the current branch.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e,
                _viewModel.PartyList, MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
                _viewModel.PartyList, MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Typing in the alias-code combo follows the same rule and passes the same PartyList and
        /// branch.
        /// </summary>
        private void comboPartyAliasCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e,
                    _viewModel.PartyList, MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
                            _viewModel.PartyList, MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key presses in the party alias combo pass PartyAliasList rather than PartyList, with the
        /// group chosen by ShowOnlySuppliersInPurchase.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList,
                MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList,
                MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key presses in the alias-code combo pass PartyAliasCodeList, with the same group choice.
        /// </summary>
        private void comboPartyAliasCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasCodeList,
                MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasCodeList,
                MasterType.PurchaseVouchersProductAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// A carriage-return text input is ignored. Any other text takes the same
        /// supplier/all-party and Tag choice as comboParty_PreviewKeyDown, using the text-input
        /// methods.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                ComboBox currentCombo = sender as ComboBox;
                if (currentCombo != null)
                {
                    if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    {
                        if (currentCombo.Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                        }
                    }
                    else
                    {
                        if (currentCombo.Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, currentCombo, e, MasterType.Auto, tch.PrepareConfiguredGroupList(currentCombo));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList,
                            MasterType.Accounts, _viewModel._headerData.Branch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Key-up in the party combo is passed straight to ch.ComboMastersPreviewKeyUPForAuto with
        /// the sender and event.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Key-up in the contra combo goes through the same call as the party combo.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion ends here
    }
}
