/*
 * Handles the header of a medicines purchase voucher entry screen: branch, location, party and its
 * aliases, contra account and executive selections, plus the key-down and text-input hooks that
 * pass typed input for these combos and for the product and product-alias grid combos on to shared
 * helper calls. Selection handlers keep the shared _viewModel header and body rows in step: a
 * branch change rebuilds the location, party and contra account lists, a location or executive
 * change is copied to every body row, and a party change resyncs the alias combos and the tax
 * class. Branch and party changes both clear previously loaded pending data first.
 * DoPendingsProcessForPOAdvance fetches pending vouchers for the chosen branch, party, currency
 * and date, lets the user pick some, and refills the header, body rows and charges grid from the
 * returned XML. The isParty, isPartyAlias and isPartyAliasCode flags stop the party and alias
 * handlers from re-entering each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Grid;

using PrivoLia;
using PrivoLia.HospitalManagementModel;

using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;



using FensaLia;

using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;


using ValdaVio;

using RalbeFen.Transactions;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Loads pending vouchers of the given type into this voucher. Branch, party and currency
        /// must each have a positive Id, checked in that order; the first one missing shows a
        /// message and moves focus to a combo, and nothing else happens. The pending query also
        /// uses the header date as yyyyMMdd, so the pending list can change when the date does.
        /// </summary>
        private void DoPendingsProcessForPOAdvance(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper _pendingsHelper = new PendingsHelper();
                        // The pendings are keyed by party, branch, menu item, currency and date,
                        // so a change to any of these needs a fresh call to this method.
                        ObservableCollection<PendingsData> pendingsDataList = _pendingsHelper.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                        if (pendingsDataList.Count > 0)
                        {
                            // The window gets the pending list and the pending type's enum name as
                            // its caption text. It is shown modally, so SelectedVouchersList is
                            // read only after the user closes it.
                            PendingsWindow pwin = new PendingsWindow(pendingsDataList, pendingType.ToString()); 
                            pwin.cwin.ShowDialog();
                            // Closing the window with nothing selected leaves header, body and
                            // charges untouched.
                            if (pwin.SelectedVouchersList.Count > 0)
                            {
                                // Builds the request as PendingVouchersData with a MenuItemId
                                // attribute and one VoucherData child per selected voucher; for
                                // example, picking two vouchers gives two VoucherData elements,
                                // each carrying one VoucherNo.
                                XElement pendingVouchersElement = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string voucherNo in pwin.SelectedVouchersList)
                                {
                                    XElement voucherNoElement = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));
                                    pendingVouchersElement.Add(voucherNoElement);
                                }

                                XElement headerXEle = _pendingsHelper.GetProductsXElementByGivenPendingsXElement(pendingVouchersElement, SPName.TrnVoucherBodyEntryDetailsByVoucherNo, TransType.HSPMedicinesPurchaseVoucher);
                                // needRecord is passed to BodyFillingValuesForPendings; it becomes
                                // false only through the clear prompt below.
                                bool needRecord = true;

                                // The prompt is considered only when the grid holds more than one
                                // row. In edit mode no question is asked; editMode is reset
                                // instead, so the next pendings load in the same session does go
                                // through the prompt.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // When this call returns false, the rows filled from
                                        // earlier pendings of this type are cleared and needRecord
                                        // is set to false before the new data is filled.
                                        if (!msh.MessageBox(MessageType.Question, "Do you want to clear the data?", "Yes", "No"))
                                        {
                                            needRecord = false;
                                            ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }

                                // Header is filled first, then the body, then the charges from the
                                // same XML. The selected voucher count goes to the header step.
                                _viewModel.HeaderFillingProcessForPendings(headerXEle, pwin.SelectedVouchersList.Count);
                                _viewModel.BodyFillingValuesForPendings(headerXEle, needRecord, pendingType);
                                ChargesDeductionsFillingValues(headerXEle);

                                // The grid is rebound to the body collection after filling, and
                                // footer data is updated only after body and charges are both in
                                // place.
                                dgBody.ItemsSource = _viewModel._bodyDataSource;

                                _viewModel.UpdateFooterData();
                            }
                        }
                        else
                        {
                            // An empty pending list ends here with a message that names the
                            // pending type and the selected party.
                            msh.MessageBox(MessageType.Question, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Question, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Question, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Question, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the charges and deductions grid from the pendings XML. The collection is always
        /// cleared first. When the XML has no child vouchers it stays empty, without the extra
        /// blank row.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            // Each direct child of headerXEle is one pending voucher; ToList never returns null,
            // so only the count check matters.
            List<XElement> headerdataXEle = headerXEle.Elements().ToList(); //Get the given Vouchers list                                
            if (headerdataXEle != null && headerdataXEle.Count > 0)
            {
                // Only the last voucher's charges are used. For example, with three selected
                // vouchers Count is 3 and index 2 is read, so charges on the first two are
                // dropped.
                int lastvoucher = headerdataXEle.Count - 1; // Last Pending Voucher is taken.
                // Wrapping the last voucher in a new Charges element makes the outer loop below
                // run exactly once, with pendingData being that voucher. Because the voucher
                // already has a parent, XElement copies it rather than moving it, so headerXEle is
                // left intact.
                XElement chargesDeductionsXEle = new XElement("Charges", headerdataXEle[lastvoucher]); //Converting to Charges tag.
                foreach (XElement pendingData in chargesDeductionsXEle.Elements()) //Get all VoucherPendingsData Tags one by one
                {
                    // Walks the grandchildren of the voucher element and keeps only those named
                    // ChargesDeductionsData; anything else at that depth is skipped.
                    foreach (XElement XEle in pendingData.Elements().Elements()) //Get All ChargesTag one by one 
                    {
                        if (XEle.Name.ToString() == "ChargesDeductionsData")
                        {
                            // Each row starts from the header's date, exchange rate and tax class,
                            // so these should be set before this method runs.
                            ChargesDeductionData chargesDeductionData = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1");
                            // AccountId, Charges, Deductions, ExecutiveId and LineInfo are read
                            // without a null check, so an element missing any of them throws.
                            // SHEdCess, VATRate, CSTRate and EdCessRate are optional and leave the
                            // row's default when absent.
                            chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AccountId").Value);
                            // The SHEdCess value is stored in Percentage, and EdCessRate below
                            // goes into CessRate.
                            if(XEle.Attribute("SHEdCess")!=null) chargesDeductionData.Percentage = Convert.ToDecimal(XEle.Attribute("SHEdCess").Value);
                            // Convert.ToDecimal parses with the current culture, so the decimal
                            // separator in the XML must match it.
                            chargesDeductionData.Charges = Convert.ToDecimal(XEle.Attribute("Charges").Value);
                            chargesDeductionData.Deductions = Convert.ToDecimal(XEle.Attribute("Deductions").Value);
                            if(XEle.Attribute("VATRate")!=null) chargesDeductionData.VATRate = Convert.ToDecimal(XEle.Attribute("VATRate").Value);
                            if(XEle.Attribute("CSTRate")!=null) chargesDeductionData.CSTRate = Convert.ToDecimal(XEle.Attribute("CSTRate").Value);
                            if(XEle.Attribute("EdCessRate")!=null) chargesDeductionData.CessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);
                            
                            // The executive is matched by Id against ExecutiveList; the first
                            // match is used, and with no match the row keeps its default
                            // executive.
                            var List = _viewModel.ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("ExecutiveId").Value))).ToList();
                            if (List != null && List.Count > 0)
                            {
                                chargesDeductionData.Executive = List[0];
                            }
                            chargesDeductionData.LineInfo = XEle.Attribute("LineInfo").Value;

                            _viewModel._chargesDeductionDataSource.Add(chargesDeductionData);
                        }
                    }
                }
                //Added One extra ExtraRow
                _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
            }
        }

        #region ComboBox SelectionChanged

        #region Location,Logic
        /// <summary>
        /// A valid location is copied to every body row. Otherwise the combo's ItemsSource is set
        /// to null and back to LocationList so that it rebinds to the same list. Storage and
        /// transit bins are reloaded in both cases.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    item.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }
            GetStorageBinsList();
            TransitBinsList();
        }
        #endregion
        #region TransitBins Logic
        /// <summary>
        /// Loads the transit bin list for the current location. Nothing happens unless both branch
        /// and location have a positive Id; in that case comboTransitBin keeps whatever list it was
        /// bound to before.
        /// </summary>
        private void TransitBinsList()
        {

            List<CommonMstData> MasterList = new List<CommonMstData>();
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                // The request has the form Location > LocationData with a LocationId attribute,
                // for example LocationId 12 for location Id 12.
                XElement tInputXml = new XElement("Location", new XElement("LocationData", new XAttribute("LocationId", _viewModel._headerData.Location.Id)));
                string xEle = dch.GetResultFromDataBase(SPName.TrnStorageBinsByLocationId.ToString(), tInputXml, TransType.ConfigulationLookUpDatas.ToString());
                if (!string.IsNullOrEmpty(xEle))
                {
                    XElement Xele = cmh.ConvertStringToXElement(xEle);
                    if (Xele != null && Xele.HasElements)
                    {
                        // Each returned child must carry an MstId attribute; its CommonMstData
                        // replaces the placeholder created on the line before.
                        foreach (XElement xele in Xele.Elements())
                        {
                            CommonMstData item = new CommonMstData();
                            item = new ListHelper().GetCommonMstData(xele.Attribute("MstId").Value);//mstID
                            MasterList.Add(item);
                        }
                    }

                    // A non-empty result with no child elements still assigns the empty
                    // MasterList, so the combo is cleared rather than left with old bins.
                    _viewModel.TransitBinList = MasterList;
                }
                else
                {
                    _viewModel.TransitBinList = new List<CommonMstData>();
                }
            

            comboTransitBin.ItemsSource = _viewModel.TransitBinList;
            }
        }

        #endregion
        #region Executive Logic
        /// <summary>
        /// A valid executive is copied to every body row. Otherwise the grid column's executive
        /// combo, not the header combo, is rebound to ExecutiveList.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    item.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }
        #endregion
        #region ContraAccount Logc
        /// <summary>
        /// The round-off account is reset from the login session first. Then, whether or not a
        /// contra account is set, each body row reloads its product preferences by product Id and
        /// resets its purchase account from them. This means one preferences lookup per row.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData ipdata = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(ipdata);
                }
            }
            else
            {
                foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData ipdata = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(ipdata);
                }
            }
        }
        #endregion
        
        #region Party Logic
        /// <summary>
        /// Pending data is cleared before anything else, so a party change never keeps rows loaded
        /// for the previous party.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();

            // isParty is raised while the alias value is written, so that if this raises
            // comboPartyAlias_SelectionChanged, that handler skips and does not write Party back.
            // The isPartyAlias check stops the reverse case, where the alias handler set Party and
            // raised this one.
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
            // The alias-code combo is resynced the same way, but without the EnableMasterAlias
            // option check.
            if (!isPartyAliasCode)
            {
                isParty = true;
                _viewModel._headerData.PartyAliasCode = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAliasCode, _viewModel._headerData.Party, _viewModel.PartyAliasCodeList, true);
                isParty = false;
            }
            // With party-wise tax classes on, the party's own tax class is used when it is set and
            // found in TaxClassList. Otherwise the header falls back to TaxClassForConfiguration.
            // With the option off, the tax class is left alone.
            if (LoginUserOptions.EnablePartyWiseTaxClassesInPurchase)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        // The instance from TaxClassList is assigned, matched by Id, rather than
                        // the object held in the preferences.
                        var list = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (list != null && list.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = list[0];
                        }
                        else
                        {
                            // TaxClass is set to null before the fallback, so the property goes
                            // through a change even when the fallback equals its current value.
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
        }
        #endregion
        #region Branch Logic
        /// <summary>
        /// Pending data is cleared first. Then the location list is rebuilt for a positive branch
        /// Id, or emptied otherwise, and storage bins reload. Party and contra account lists are
        /// rebuilt only when branch-wise financial accounts are enabled; otherwise the old lists
        /// stay bound.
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
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                // The party list is supplier accounts with cash, bank and OD accounts when the
                // supplier-only option is set, or the wider parties group with cash, bank and OD
                // accounts otherwise, in both cases for the chosen branch.
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Accounts, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Accounts, _viewModel._headerData.Branch);

                comboParty.ItemsSource = _viewModel.PartyList;

                // The contra list is purchase accounts with the inventory group when integrated
                // inventory is on, or plain purchase accounts otherwise.
                if (LoginUserOptions.EnableIntegratedInventory)
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Accounts, _viewModel._headerData.Branch);
                else
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseAccounts, MasterType.Accounts, _viewModel._headerData.Branch);

                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

                // When Import is 1, the selected branch is also passed to SetBranchWhenImporting.
                if (_viewModel._headerData.Import == 1)
                {
                    ch.SetBranchWhenImporting(_viewModel._headerData.Branch);
                }
            }
        }
        #endregion
        /// <summary>
        /// This is the reverse of the alias sync in comboParty_SelectionChanged. It is skipped
        /// while isParty is raised, and isPartyAlias is raised while Party is written, so the party
        /// handler does not write the alias back.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }
        /// <summary>
        /// The same reverse sync for the alias-code combo, guarded by isParty and isPartyAliasCode.
        /// Unlike the alias handler, it does not depend on EnableMasterAlias.
        /// </summary>
        private void comboPartyAliasCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isParty)
            {
                isPartyAliasCode = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAliasCode, _viewModel.PartyList, false);
                isPartyAliasCode = false;
            }
        }

        #endregion

        #region Preview Key Down
        /// <summary>
        /// Only the Return key is acted on. It is passed on with the header panel and the body
        /// grid; every other key is left to the control.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        #endregion
        #region Preview TextInput
        #region ContraAccount
        /// <summary>
        /// Typed text is handled against purchase accounts with the inventory group when integrated
        /// inventory is on, or against the PurchaseAccounts type otherwise, always for the current
        /// branch and ContraAccountList.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
            }

        }
        #endregion
        #region Branch


        #endregion
        #region PartyAccounts
        /// <summary>
        /// Key handling for the party combo uses supplier accounts with cash, bank and OD accounts
        /// when the supplier-only option is set, or the supplier accounts group otherwise.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
            }
        }
        #endregion
        #region ContraAccounts
        /// <summary>
        /// The key-down counterpart of the contra account text input; without integrated inventory
        /// it passes the purchase accounts group.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
            }
        }
        #endregion
        #region Product
        /// <summary>
        /// Picks the product source from the header mode. DNIP is tested first, so it wins when
        /// NonInventory is also 1. In each mode, a non-empty parent Id list from the body uses the
        /// Id-list overload, and otherwise ProductList is passed with a different master type and
        /// 0.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<long> IdList = GetBodyProductParentIdList();
            if (_viewModel._headerData.DNIP == 1)
            {
                if (IdList != null && IdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, MasterType.HospitalManagementAvailableStockProduct, IdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.HospitalManagementProductForPOAndPRCN, 0);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (IdList != null && IdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, MasterType.HospitalManagementBillableNonInventoryProducts, IdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.BillableNonInventoryProducts, 0);
            }
            else
            {
                if (IdList != null && IdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, MasterType.HospitalManagementAllProducts, IdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.Accounts, 0);
            }
        }
        #endregion
        #region Branch
        /// <summary>
        /// Branch key handling always passes BranchList with the common master type and 0.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Transaction, sender as ComboBox, e, _viewModel.BranchList, MasterType.Common, 0);
        }
        #endregion
        #region ProductAlias
        /// <summary>
        /// When constructorOpen is set and no account window is open through ProductComboBox, the
        /// combo takes focus and its list is prepared. A row whose ProductAlias Id is 0 gets the
        /// list from GetTop50MastersFromDataBase; a row with an alias already set passes an empty
        /// list.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbx = sender as ComboBox;
            if (cbx != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cbx.Focus();

                    MedicinesPurchaseVouchersBodyData bodydata = cbx.DataContext as MedicinesPurchaseVouchersBodyData;
                    if (bodydata != null)
                    {
                        List<CommonMstData> mdata = new List<CommonMstData>();
                        if (bodydata.ProductAlias.Id == 0)
                        {
                            mdata = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.HSPMedicinesProducts, MasterType.ProductAlias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbx, bodydata.ProductAlias, _viewModel.ProductAliasList, mdata);
                    }
                }
                // comboProduct_KeyUp is attached every time this handler runs, whether or not the
                // list was prepared.
                cbx.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        /// <summary>
        /// Product alias text input and key-down both pass ProductAliasList with the
        /// HSPMedicinesProducts type and the ProductAlias master type.
        /// </summary>
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.ProductAlias, 0);
        }
        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.HSPMedicinesProducts, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.ProductAlias, 0);
        }
        #endregion
        #region Party Alias
        /// <summary>
        /// Party alias text input passes PartyList, choosing the supplier group or the wider
        /// parties group by the supplier-only option, for the current branch.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// The alias-code combo uses the same arguments as the alias combo for text input,
        /// including PartyList.
        /// </summary>
        private void comboPartyAliasCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// Party alias key-down passes PartyAliasList, with the group chosen by the supplier-only
        /// option.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// Alias-code key-down passes PartyAliasCodeList, with the same group choice as the alias
        /// combo.
        /// </summary>
        private void comboPartyAliasCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasCodeList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasCodeList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
        }
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A carriage return is ignored here, so Enter is not handled as typed search text.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
                }
            }
        }
        #endregion

        #endregion
    }
}
