/*
 * Handles the invoice screen's header combo boxes, the setup of master type ids on its labels, the
 * database lookups for user authorization and loyalty points, loading a voucher on request from a
 * report, and the actions on the body grid's row menu. Choosing a branch clears pending rows,
 * rebuilds the location list and then the storage bin list, and, under the branch-wise accounts
 * option, the party and contra account lists. Choosing a party clears pending rows too, then syncs
 * the alias combo, agents and tax class. The isParty and isPartyAlias flags keep the party and
 * alias combos from updating each other in a loop. The row menu actions all work on the item in
 * dgBody's current cell.
 */
using PrivoLia;
using PrivoLia.JewelleryModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using RalbeFen.Tools;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesInvoicesUC.xaml
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        #region Private Methods
        /// <summary>
        /// Gives each custom header label the master type id it looks up, some taken from MstTypeId
        /// members and others set as literal numbers; the party label's id follows
        /// ShowOnlyCustomersInSales, the same option the party combo handlers use to choose their
        /// account group.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;

            if (LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = 22;
            else
                lblParty.TypeId = 5;

            // TypeId holds an int, so each MstTypeId member is converted with Convert.ToInt32
            // rather than assigned directly.
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.AllTypeOfBankCashODAccounts);
            lblCashBillAccount.TypeId = 6;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.SaleTaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListNames);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.SalesVoucherTypes);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.SaleAgents);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.SaleTransporters);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.Divisions);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyNames);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateTypes);
            lblRoundoffType.TypeId = 10;
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructures);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenter);
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.WarehouseNames);
            // The loyalty account and old gold account labels are given the same type id.
            lblLoyalityAccount.TypeId = 1;
            lblOldGoldAccount.TypeId = 1;
        }

        /// <summary>
        /// Runs only when branch, party and currency all have an Id above zero; otherwise it does
        /// nothing and the current adjustments list stays as it is. Branch, Party and Currency are
        /// read without null checks, so all three must be set before this is called.
        /// </summary>
        private void DoJewellerySalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // Builds the XML inputs that ask for pending SalesOrders of the chosen
                        // party, branch and currency.
                        XElement xel = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party,
                            PendingType.SalesOrders, _viewModel._headerData.Currency, false);

                        // Passes Balance plus the amount already Adjusted, so a second opening
                        // offers the full amount again; for example Balance 800 and Adjusted 200
                        // pass 1000.
                        BillsAdjustment BA = new BillsAdjustment(xel, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);

                        // Replaces this view model's adjustments list with the one the dialog's
                        // view model holds once the constructor has returned.
                        _viewModel._billsAdjustmentsDataSource = BA._viewModel._billsAdjustmentsDataSource;
                    }
                }
            }
        }
        /// <summary>
        /// Sends the menu item id and the logged-in user id to uspFillFlag. Each child of
        /// ConfiguarationValues sets AuthBillValue and turns isAuthorize on, so with several
        /// children the last BillValue wins. An empty result, or one with no ConfiguarationValues
        /// element, leaves both fields unchanged.
        /// </summary>
        private void CheckForAuthorization()
        {
            XElement xel = new XElement("MenuItem", new XElement("MenuItemData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("UserId", LoginUserSession._userId)));


            string str = dch.GetResultFromDataBase(SPName.uspFillFlag.ToString(), xel, TransType.CheckUserRoleValueInMenuItem.ToString());
            if (!string.IsNullOrEmpty(str))
            {
                // XElement.Parse throws on text that is not well-formed XML, and this method does
                // not catch it.
                XElement DSCxml = XElement.Parse(str);

                XElement rootElement = DSCxml.Element("ConfiguarationValues");
                if (rootElement != null)
                {
                    foreach (XElement el in rootElement.Elements())
                    {
                        AuthBillValue = Convert.ToDecimal(el.Attribute("BillValue").Value);
                        isAuthorize = true;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the loyalty point settings that apply on the header date, which is sent in
        /// yyyyMMdd form. Each child element overwrites the same settings object, so the last child
        /// wins. ForSaleValue, Points, MinPoints and PointValue are read on every child, while
        /// MaxRedimPoints is optional and keeps its earlier value when the attribute is absent.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement xel = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string str = dch.GetResultFromDataBase(SPName.uspFillConfigureLoyalityPoints.ToString(), xel, TransType.CheckForConfigureLoyalityPoints.ToString());

            if (!string.IsNullOrEmpty(str))
            {
                XElement DSCxml = XElement.Parse(str);
                foreach (XElement el in DSCxml.Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(el.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(el.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(el.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(el.Attribute("PointValue").Value);
                    if (el.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(el.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        /// <summary>
        /// Runs the screen's load steps in order: it shows the voucher series with the last number,
        /// focuses the header, and refocuses the combos. It then focuses the product combo on the
        /// last body row, at index Count - 1, which happens only when there is at least one row.
        /// Last come the one-time edit requested from a report and the report-driven action.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int bodyDataCount = _viewModel._bodyDataSource.Count;
            if (bodyDataCount > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, bodyDataCount - 1);

            // The session flag asks for an edit from a report, and the local
            // editTransactionFromReport flag, set to true afterwards, keeps that edit to the first
            // load of this control.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            ScreenLoadingFromReport();
        }
        /// <summary>
        /// Reads what a report asked this screen to do. A list with one entry opens that deleted
        /// voucher for viewing. A list with three or more entries gives series, number and action,
        /// so {"A", "15", "View"} calls ViewMechanism("A", 15) and then hides save and edit. A null
        /// or two-entry list, or an unknown action, does nothing.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> strLst = rh.ScreenLoadingFromReport(_fmData);
            if (strLst != null)
            {
                if (strLst.Count == 1)
                {
                    DeletedViewProcess(strLst[0]);
                }
                else if (strLst != null && strLst.Count > 2)
                {
                    if (strLst[2] == "Edit")
                    {
                        // The second entry goes through Convert.ToInt32, so it has to be numeric
                        // text.
                        EditMechanism(strLst[0], Convert.ToInt32(strLst[1]));
                    }
                    else if (strLst[2] == "View")
                    {
                        ViewMechanism(strLst[0], Convert.ToInt32(strLst[1]));
                        new ReportHelper().HideSaveAndEditTransactionOnView(this);
                    }
                    else if (strLst[2] == "Print")
                    {
                        ReprintMechanism(strLst[0], Convert.ToInt32(strLst[1]));
                    }
                    else if (strLst[2] == "Delete")
                    {
                        DeleteMechanism(strLst[0], Convert.ToInt32(strLst[1]));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when the user answers Yes to the repost confirmation.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Confirmation, "Do you want to Repost the Transaction", "Yes", "No")) return true;
            return false;
        }

        #region Branch Combobox Events
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BranchComboBoxSelectionChangedProcess();
        }
        /// <summary>
        /// Clears pending rows first, because they were taken for the old branch. Next it rebuilds
        /// the location list for the branch, or an empty list when no branch is chosen. Storage
        /// bins are reloaded next because they depend on the location.
        /// </summary>
        private void BranchComboBoxSelectionChangedProcess()
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                // With no branch the location combo is given an empty list, so the locations of an
                // earlier branch are not left showing.
                _viewModel.LocationList = new List<CommonMstData>();
            }
            // A new List is created on every change, so the combo is pointed at it again rather
            // than relying on a binding to pick it up.
            comboLocation.ItemsSource = _viewModel.LocationList;
            // Called after the location list changes so the bin list matches the current location,
            // or is emptied when there is none.
            GetStorageBinsList();
            // Only under branch-wise financial accounts do the party and contra account lists
            // depend on the branch, so only then are they reloaded here.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    // The account group follows ShowOnlyCustomersInSales: customers with cash,
                    // bank and OD accounts, or all parties with them.
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                }
                else
                {
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                }
                comboParty.ItemsSource = _viewModel.PartyList;
                // The contra list comes from lh with a single MstTypeId, not from ch with a type
                // group as the party list does.
                _viewModel.ContraAccountList = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.AllTypeOfBankCashODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

                // When the header's Import value is 1, the chosen branch is also handed to
                // ch.SetBranchWhenImporting.
                if (_viewModel._headerData.Import == 1)
                {
                    ch.SetBranchWhenImporting(_viewModel._headerData.Branch);
                }
            }
        }
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Descriptive);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList,
                MasterType.Descriptive, 0);
        }
        #endregion
        #region Location Combobox Events
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }
        /// <summary>
        /// Bins load only when both branch and location have an Id above zero; otherwise the list
        /// is emptied. Location is read without a null check, unlike Branch.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }
        #endregion

        #region Party Combobox Events
        /// <summary>
        /// Keeps only the rows whose PendingTypeId is 0. This filtering runs only when there is
        /// more than one row, so a single row is never filtered. The footer is always recalculated,
        /// and Adjusted is reset to zero when AdjustSalesOrderValue is on.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // clearing the pending rows from the present data
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // The filtered rows go into a new ObservableCollection, so the grid's ItemsSource
                // has to be set again or it would keep showing the old collection.
                _viewModel._bodyDataSource = new ObservableCollection<JewellerySalesInvoicesBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }

            _viewModel.UpdateFooterData();
            if (LoginUserOptions.AdjustSalesOrderValue)
                _viewModel._footerData.Adjusted = 0;
        }
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PartyComboBoxSelectionChangedEventProcess();
        }
        /// <summary>
        /// Clears pending rows, then syncs the alias combo, then reloads agents and the tax class
        /// for the new party, each step only under its own option.
        /// </summary>
        private void PartyComboBoxSelectionChangedEventProcess()
        {
            ClearingThePendingDataByChangingBranchOrParty();

            // isParty stays true while the alias combo is set, so comboPartyAlias_SelectionChanged
            // skips pushing a party back. When the change started in the alias combo, isPartyAlias
            // is true and this block is skipped.
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }

            if (LoginUserOptions.EnableCustomerWiseStores)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    // ItemsSource is cleared before the new agent list for this party is assigned.
                    comboAgent.ItemsSource = null;
                    _viewModel.AgentList = lh.GetPartyAgentsList(_viewModel._headerData.Party.Id);
                    comboAgent.ItemsSource = _viewModel.AgentList;
                }
            }
            // Uses the tax class from the party's account preferences when one is set and found in
            // TaxClassList. In every other case the header falls back to TaxClassForConfiguration.
            if (LoginUserOptions.EnablePartyWiseTaxClassesInSales)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        // Matching on Id picks the instance that is in TaxClassList, so the header
                        // refers to an object the tax class combo holds.
                        List<CommonMstData> lst = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (lst != null && lst.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = lst[0];
                        }
                        else
                        {
                            // The tax class is set to null and then to the configured default,
                            // which leaves the header on TaxClassForConfiguration.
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
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter arrives as "\r" and is not passed to the auto-search input handler.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
            }
        }
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion
        #region Party Alias Combobox Events
        /// <summary>
        /// Does the reverse of the party handler: it sets the party from the chosen alias, guarded
        /// by isParty and isPartyAlias in the same way.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                // isPartyAlias stays true for this assignment so the party handler skips rewriting
                // the alias.
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList,
                    MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList,
                    MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList,
                MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList,
                MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }
        #endregion
        #region ContraAccount Combobox Events
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text typing searches the bank, cash and OD account type within the current branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.AllTypeOfBankCashODAccounts, sender as ComboBox, e, _viewModel.ContraAccountList,
                MasterType.Account, _viewModel._headerData.Branch);
        }
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList,
                MasterType.Account, _viewModel._headerData.Branch);
        }
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion
        #region CashBill Account Combobox Events
        private void comboCashBillAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, _viewModel.CashBillAccountsList, MasterType.Account);
        }
        private void comboCashBillAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, _viewModel.CashBillAccountsList,
                MasterType.Account, 0);
        }
        #endregion

        #region Narration Textbox Events
        private void remarksNotePad_Click(object sender, RoutedEventArgs e)
        {
            NotePadCallingForRemarks();
        }
        /// <summary>
        /// Opens the remarks editor only when Remarks is not null, and writes the text back only
        /// when OK is clicked. Any exception is shown as an error message instead of being passed
        /// up.
        /// </summary>
        private void NotePadCallingForRemarks()
        {
            try
            {
                if (_viewModel._headerData.Remarks != null)
                {
                    NarrationShortCutKeyForBodyUC nar = new NarrationShortCutKeyForBodyUC(_viewModel._headerData.Remarks, "Remarks");
                    if (nar.win.OKClicked)
                    {
                        _viewModel._headerData.Remarks = nar._narrationData.Narration1;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Grid Insert Row, Delete Row Events
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            RowDeleteProcess();
        }
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            RowInsertProcess();
        }
        private void miCalculatorRow_Click(object sender, RoutedEventArgs e)
        {
            RateCaluculatorProcess();
        }
        private void miDeleteInValidRows_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesInvalidRows();
        }

        /// <summary>
        /// Deletes the current cell's row only when more than one row exists, so the last row
        /// cannot be deleted this way. After a confirmed delete it renumbers the row headers,
        /// recalculates the footer and runs the duplicate product check again.
        /// </summary>
        private void RowDeleteProcess()
        {
            DataGridCellInfo info = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewellerySalesInvoicesBodyData item = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(item);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Confirmation, "Row deleted successfully.");
                    // Do Not Allow Dupplicate Products
                    _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                }
            }
            // Always resets selection to CellOrRowHeader, undoing the FullRow mode that a click on
            // the row number sets.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        /// <summary>
        /// Inserts a blank row before the current one, but only when more than one row exists and
        /// the current item is in the collection. If the current row is at index 2, the new row
        /// takes index 2 and the old one moves to 3.
        /// </summary>
        private void RowInsertProcess()
        {
            DataGridCellInfo info = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewellerySalesInvoicesBodyData item = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;

                if (_viewModel._bodyDataSource.Contains(item) && msh.MessageBox(MessageType.Confirmation, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    JewellerySalesInvoicesBodyData obj = new JewellerySalesInvoicesBodyData(_viewModel);
                    // The new row starts with the header's contra account and executive.
                    obj.ContraAccount = _viewModel._headerData.ContraAccount;
                    obj.Executive = _viewModel._headerData.Executive;
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(item), obj);
                    // Row headers are renumbered for the new count. The footer is not recalculated
                    // here, because the new row is blank.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Confirmation, "Row Inserted successfully.");
                }
            }

        }
        /// <summary>
        /// Opens the rate calculator for the current row with the header's Inclusive flag. On OK
        /// the calculated Rate is written into the row's Gold field. The write happens only when
        /// the current item is a body row.
        /// </summary>
        private void RateCaluculatorProcess()
        {
            DataGridCellInfo info = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewellerySalesInvoicesBodyData item = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;
                CalculatorUC calculator = new CalculatorUC(item as object, _viewModel._headerData.Inclusive);
                if (calculator.win.OKClicked && item != null)
                {
                    item.Gold = calculator._calculatordata.Rate;
                }
            }

        }
        /// <summary>
        /// Removes every row whose Qty or Gold is zero or less. Rows (2, 5000), (0, 0) and (1, 0)
        /// leave only the first, and a blank row is then appended, so two rows remain. The grid is
        /// in FullRow mode during this action, and afterwards it goes back to CellOrRowHeader and
        /// gets focus again, whatever was answered.
        /// </summary>
        private void DeleteRatesInvalidRows()
        {
            DataGridCellInfo info = dgBody.CurrentCell;
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The rows are copied into a list before removing them, since removing from
                    // the collection while enumerating it would throw.
                    List<JewellerySalesInvoicesBodyData> temp = _viewModel._bodyDataSource.Where(x => x.Qty <= 0 || x.Gold <= 0).ToList();
                    if (temp.Count > 0)
                    {
                        foreach (JewellerySalesInvoicesBodyData item in temp)
                        {
                            _viewModel._bodyDataSource.Remove(item);
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        // A blank row is added after every removal, so the grid still has a row to
                        // type into.
                        _viewModel._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(_viewModel));
                        msh.MessageBox(MessageType.Confirmation, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirmation, "There is no Invalid Rows.");
                    }


                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();
        }
        /// <summary>
        /// Clicking a row number switches to full-row selection and selects the current cell's
        /// item; the delete actions switch selection back afterwards.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;
        }
        private void txtSerialNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter adds the scanned serial number, but not while IsDuplicateSMWindow is true.
            if (e.Key == Key.Return && !IsDuplicateSMWindow)
            {
                BarcodeAddingProcess();
            }
        }
        /// <summary>
        /// The Add button adds serial number or product data to the grid, as Enter does in the
        /// serial number box.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }
        #endregion
    }
}
