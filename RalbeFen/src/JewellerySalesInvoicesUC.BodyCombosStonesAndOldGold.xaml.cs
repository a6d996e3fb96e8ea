/*
 * Handles the invoice control's side dialogs and its body-grid combo boxes. Payments, bills
 * adjustment, stone details and old gold follow one pattern: build a dialog from the view model's
 * current data and show it modally. On OK, the dialog's data is copied back when its validation
 * passes, and then the matching summary is refreshed. The product, alias, contra-account, unit and
 * account combos load or search master lists through the ch and lh helpers. They filter by header
 * values such as Branch, Party, PriceList and NonInventory, and by the comma-separated group ids
 * on the product column. Mobile-number and card-number handlers look up loyalty and customer
 * details from the database and write them into the header data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor;
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using PrivoLia;
using RalbeFen.Jewellery;
using PrivoLia.JewelleryModel;
using RalbeFen.Masters;
using FensaLia.Helpers;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Windows.Threading;
using PrivoLia.TransactionsModel;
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
    public partial class JewellerySalesInvoicesUC : UserControl,ITransaction
    {
        #region LoyalityPoints

        /// <summary>
        /// Method to Do Payments Process
        /// </summary>
        private void DoPaymentsProcess()
        {
            // The dialog gets the header exchange rate and starts with its own list unless payment
            // rows already exist.
            PaymentsUC uc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            // Only a non-empty list is handed over. On the first opening the dialog keeps the list
            // it created itself; afterwards its field and its grid both point at the view model's
            // rows.
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                uc._paymentsDataSource = _viewModel._paymentsDataSource;
                uc.dgBody.ItemsSource = uc._paymentsDataSource;
            }
            uc.cwin.ShowDialog();
            // After OK the payments summary is recomputed even when validation fails. In that case
            // the view model keeps the list it already had.
            if (uc.cwin.OKClicked)
            {
                if (uc.Validation())
                {
                    _viewModel._paymentsDataSource = uc._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>
        /// Method to Do Bills Adjustment Window Process
        /// </summary>
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

       

        /// <summary>
        /// Method to Do Bills Adjustment Process
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            // Checks run in a fixed order: branch, party, currency, then card number. The first
            // check that fails shows its message, and for party and card number it also moves
            // focus to that field. Only a header that passes all four reaches the dialog.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
                        {
                            // The inputs carry the card number and ask for bill-by-bill pending
                            // items. The amount passed is footer Balance plus Adjusted, so a
                            // balance of 700 with 300 already adjusted hands the dialog 1000.
                            XElement inputsXelement = new VoucherDataHelper().BillsAdjustmentInputsXElementForLCardNo(_viewModel._headerData.Branch, 
                                _viewModel._headerData.Party, PendingType.BillByBill, _viewModel._headerData.Currency, false, _viewModel._headerData.CardNo);
                            BillsAdjustment uc = new BillsAdjustment(inputsXelement, _viewModel._footerData.Balance +
                                _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId, _viewModel._headerData.CardNo);
                            // AutoAdjust is copied into the dialog before it is shown and copied
                            // back out after OK, so the choice carries over between openings.
                            uc._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                            uc.cwin.ShowDialog();
                            if (uc.cwin.OKClicked)
                            {
                                _viewModel._billsAdjustmentsHeaderData.AutoAdjust = uc._viewModel._headerData.AutoAdjust;
                                _viewModel._billsAdjustmentsDataSource = uc._viewModel._billsAdjustmentsDataSource;
                                // The dialog's summary is refreshed before the invoice's own
                                // bills-adjustment summary, which reads the list just taken over.
                                uc._viewModel.UpdateSummaryData();
                                _viewModel.UpdateBillsAdjustmentsSummary();
                                // Once an adjustment is accepted while editing, atEditMode stays
                                // true and is passed to every later opening of the dialog.
                                if (editMode)
                                {
                                    atEditMode = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please Enter CarNo:");
                            txtLCardNo.Focus();
                        }
                    }
                    else
                    {
                       msh.MessageBox(MessageType.Error,"Please Select Currency."); 
                    } 
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Branch.");
            }
               
        }
        #endregion

        #region SalesOrder

        /// <summary>
        /// Method to Do SalesOrder Bills Adjustment Processs
        /// </summary>
        private void DoSalesOrderBillsAdjustmentProcess()
        {
            // Uses the same branch, party and currency checks as the card-number version. Here a
            // failing check returns without any message, and no card number goes into the inputs.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {

                        XElement inputsXelement = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch,
                            _viewModel._headerData.Party, PendingType.BillByBill, _viewModel._headerData.Currency, false);
                        BillsAdjustment uc = new BillsAdjustment(inputsXelement, _viewModel._footerData.Balance +
                            _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // The adjustment list is read from the new BillsAdjustment right after
                        // construction; no ShowDialog call is made here.
                        _viewModel._billsAdjustmentsDataSource = uc._viewModel._billsAdjustmentsDataSource;
                    }
                }
            }
        }

        #endregion

        #region Product

        /// <summary>
        /// Method to On Body Product Combobox Loaded
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                // Nothing runs, including the Focus call, unless constructorOpen is true and
                // ProductComboBox.accoountWindowOpened is false.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cmb.Focus();
                    PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData row = cmb.DataContext as PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<CommonMstData> datasource = new List<CommonMstData>();
                        // The first 50 aliases are fetched only for a row with no alias yet (Id
                        // 0). A row that already has one passes an empty list along with its
                        // current alias.
                        if (row.ProductAlias.Id == 0)
                        {
                            datasource = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.InventoryProductAlias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, row.ProductAlias,
                            _viewModel.ProductAliasList, datasource);
                    }
                }
            }
        }

        /// <summary>
        /// Method to On Body Product Combobox PreviewtextInput
        /// </summary>
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Aliases are searched with a fixed final argument of 0, unlike the product column,
            // which passes its group ids.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e,
                _viewModel.ProductAliasList, MasterType.InventoryProductAlias, 0);
        }

        /// <summary>
        /// Method to On Body Product Combobox PreviewKeydown
        /// </summary>
        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.InventoryProductAlias, 0);
        }

        /// <summary>
        /// Method to On Body Product Combobox Loaded
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForBodyProductComboBox(sender, e);
        }

        /// <summary>
        /// Method to On Body Product Combobox PreviewtextInput
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            PreviewTextInputForBodyProductCB(sender, e);
        }

        /// <summary>
        /// Method to On Body Product Combobox PreviewKeyDown
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyDownForBodyProductCB(sender, e);
        }

        /// <summary>
        /// Method to On Body Product Combobox KeyUp
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up goes to the shared auto-complete helper, which the loyalty and old-gold
            // account combos also use.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData data = dgBody.CurrentCell.Item as PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData;
        }

        /// <summary>
        /// Method to Load the Products List into the Body Product Combobox
        /// </summary>
        private void LoadedForBodyProductComboBox(object sender, RoutedEventArgs e)
        {
            // Group ids are parsed before the combo is even checked, so a malformed GroupId on the
            // column raises an exception here on every load.
            List<long> parentIdList = GetBodyProductParentIdList();
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cmb.Focus();
                    PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData row = cmb.DataContext as PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<CommonMstData> datasource = new List<CommonMstData>();
                        // For an empty row with party-wise products off, the source is picked in
                        // this order: price list (when enabled and set), then non-inventory, then
                        // inventory. Groups narrow the list when present; otherwise the top 50 are
                        // loaded.
                        if (row.Product.Id == 0 && !LoginUserOptions.EnablePartyWiseProducts)
                        {
                            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                            {
                                datasource = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(MstTypeId.Product),
                                    MasterType.InventoryProductByPriceList, "%", _viewModel._headerData.PriceList.Id, parentIdList);
                            }
                            else if (_viewModel._headerData.NonInventory == 1)
                            {
                                if (parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> mstTypeIds = new List<int>();
                                    mstTypeIds.Add(Convert.ToInt32(MstTypeId.Product));
                                    datasource = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIds, MasterType.NonInventoryProduct, "%", parentIdList);
                                }
                                else
                                {
                                    datasource = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.NonInventoryProduct);
                                }
                            }
                            else
                            {
                                if (parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> mstTypeIds = new List<int>();
                                    mstTypeIds.Add(Convert.ToInt32(MstTypeId.Product));
                                    datasource = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIds, MasterType.InventoryProductByGroup, "%", parentIdList);
                                }
                                else
                                {
                                    datasource = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.InventoryProduct);
                                }
                            }
                        }
                        else if (LoginUserOptions.EnablePartyWiseProducts)
                        {
                            if (parentIdList != null && parentIdList.Count > 0)
                            {
                                datasource = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.Product),
                                    MasterType.InventoryProductByParty, "%", _viewModel._headerData.Party.Id, parentIdList);
                            }
                            else
                            {
                                datasource = lh.GetTop50MastersFromDataBaseBasedOnParty(MstTypeId.Product, MasterType.InventoryProductByParty,
                                    _viewModel._headerData.Party);
                            }
                        }
                        // When neither branch runs (the row already has a product and party-wise
                        // is off), an empty list is passed together with the row's current
                        // product.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, row.Product,
                            _viewModel.ProductList, datasource);
                    }
                }
            }
        }

        /// <summary>
        /// Method to Get the Parent Group Ids of the Body Product Column
        /// </summary>
        private List<long> GetBodyProductParentIdList()
        {
            // Turns the column's GroupId text into ids, e.g. "12,15" gives [12, 15]. A null or
            // empty GroupId gives an empty list, which callers answer with the unfiltered or
            // top-50 variants.
            List<long> parentIdList = new List<long>();
            if (!string.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                string[] groupIds = dgtmpProduct.GroupId.Split(new char[] { ',' });
                if (groupIds != null && groupIds.Count() > 0)
                {
                    foreach (string groupId in groupIds)
                    {
                        // Each part goes through Convert.ToInt64, so an empty part, such as one
                        // after a trailing comma, raises a FormatException.
                        parentIdList.Add(Convert.ToInt64(groupId));
                    }
                }
            }
            return parentIdList;
        }

        /// <summary>
        /// Method for Body Product Combobox PreviewtextInput
        /// </summary>
        private void PreviewTextInputForBodyProductCB(object sender, TextCompositionEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
            // The order differs from the loaded handler: the price list is checked before
            // party-wise products. For example, with both options on and a price list set, typing
            // searches by price list, while the loaded handler loaded the party's products.
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
            {
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.Product, sender as ComboBox, e,
                    _viewModel.ProductList, MasterType.InventoryProductByPriceList, _viewModel._headerData.PriceList.Id, parentIdList);
            }
            else if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && parentIdList != null && parentIdList.Count > 0)
            {
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(MstTypeId.Product, sender as ComboBox, e,
                    _viewModel.ProductList, MasterType.InventoryProductByParty, _viewModel._headerData.Party.Id, parentIdList);
            }
            else if (LoginUserOptions.EnablePartyWiseProducts && parentIdList != null && parentIdList.Count == 0)
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e,
                    _viewModel.ProductList, MasterType.InventoryProductByParty, _viewModel._headerData.Party.Id);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (parentIdList != null && parentIdList.Count > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e,
                        MasterType.NonInventoryProduct, parentIdList);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e,
                        _viewModel.ProductList, MasterType.NonInventoryProduct, 0);
                }
            }
            else
            {
                if (parentIdList != null && parentIdList.Count > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e,
                        MasterType.InventoryProductByGroup, parentIdList);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e,
                        _viewModel.ProductList, MasterType.InventoryProduct, 0);
                }
            }
        }

        /// <summary>
        /// Method for Body Product Combobox PreviewKeyDown
        /// </summary>
        private void PreviewKeyDownForBodyProductCB(object sender, KeyEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
            // Follows the same order as text input, except that party-wise without groups is
            // reached only inside the final inventory branch. For example, with party-wise on, no
            // groups and NonInventory 1, key navigation uses the non-inventory list while typing
            // uses the party list.
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
            {
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.Product, sender as ComboBox, e,
                    _viewModel.ProductList, MasterType.InventoryProductByPriceList, _viewModel._headerData.PriceList.Id, parentIdList);
            }
            else if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && parentIdList != null && parentIdList.Count > 0)
            {
                ch.ComboMastersPreviewKeyDownForProductByParty(MstTypeId.Product, sender as ComboBox, e,
                    _viewModel.ProductList, MasterType.InventoryProductByParty, _viewModel._headerData.Party.Id, parentIdList);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (parentIdList != null && parentIdList.Count > 0)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e,
                        MasterType.NonInventoryProduct, parentIdList);
                }
                else
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e,
                        _viewModel.ProductList, MasterType.NonInventoryProduct, 0);
                }
            }
            else
            {
                if (parentIdList != null && parentIdList.Count > 0)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e,
                        MasterType.InventoryProductByGroup, parentIdList);
                }
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e,
                        _viewModel.ProductList, MasterType.InventoryProductByParty, _viewModel._headerData.Party.Id);
                }
                else
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e,
                        _viewModel.ProductList, MasterType.InventoryProduct, 0);
                }
            }
        }
        #endregion

        #region ContraAccount

        /// <summary>
        /// Method to On Body ContraAccount Combobox Loaded
        /// </summary>
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // This gate checks CustomComboBox.accoountWindowOpened, not the product combo's flag.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox cmb = sender as ComboBox;
                if (cmb != null)
                {
                    cmb.Focus();
                    PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData row = cmb.DataContext as PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<CommonMstData> datasource = new List<CommonMstData>();
                        // Customers together with the branch's cash and bank accounts are loaded
                        // only for a row that has no contra account yet.
                        if (row.ContraAccount.Id == 0)
                        {
                            datasource = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PartyMaster, MasterType.PartyCustomer, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, row.ContraAccount,
                            _viewModel.ContraAccountList, datasource);
                    }
                }
            }
        }



        /// <summary>
        /// Method to On Body ContraAccount Combobox PreviewtextInput
        /// </summary>
        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing searches customers within the header branch, using the same ContraAccountList
            // as the loaded handler.
            ch.comboCommonMstPreviewTextInput(MstTypeId.PartyMaster, sender as ComboBox, e, _viewModel.ContraAccountList,
                MasterType.PartyCustomer, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Method to On Body ContraAccount Combobox PreviewKey Down
        /// </summary>
        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation uses the same master type, list and branch filter as typing, so both
            // stay in step.
            ch.comboCommonMstPreviewKeyDown(MstTypeId.PartyMaster, sender as ComboBox, e, _viewModel.ContraAccountList,
                MasterType.PartyCustomer, _viewModel._headerData.Branch);
        }

        #endregion

        #region Converter

        /// <summary>
        /// Method to On Body Unit Combobox Loaded
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedEventForProductUnitsCB(sender, e);
        }

        /// <summary>
        /// Method to Load Event for Unit
        /// </summary>
        private void LoadedEventForProductUnitsCB(object sender, RoutedEventArgs e)
        {
            // Unlike the other loaded handlers, no constructorOpen gate applies, so focus and the
            // unit list are set every time the combo loads.
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                cmb.Focus();
                PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData row = cmb.DataContext as PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData;
                if (row != null)
                {
                    // When the row has no product (Id 0), the combo keeps whatever ItemsSource it
                    // already had.
                    if (row.Product.Id > 0)
                    {
                        // UnitList is shared by all rows and rebuilt each time a unit combo loads
                        // for a row with a product. It therefore reflects the last such row.
                        _viewModel.UnitList = new List<CommonMstData>();
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData bud = mph.GetMstBaseUnitDataByGivenId(row.Product.Id);
                        List<ItemAlternativeUnitsData> source = mph.GetMstAlternativeUnitsDataListByGivenId(row.Product.Id);
                        // The base unit comes first and alternative units follow in their stored
                        // order, skipping any whose Id equals the base unit's. For example, base 5
                        // with alternatives 5 and 7 gives [5, 7].
                        _viewModel.UnitList.Add(bud.BaseUnit);
                        foreach (var AltUnit in source)
                        {
                            if (AltUnit.AlternativeUnit.Id != bud.BaseUnit.Id)
                            {
                                _viewModel.UnitList.Add(AltUnit.AlternativeUnit);
                            }
                        }
                        cmb.ItemsSource = _viewModel.UnitList;
                    }
                }
            }
        }

        #endregion

        #region LoyalityAccounts

        /// <summary>
        /// Method to On Body Unit Loyality Account Combobox PreviewtextInput
        /// </summary>
        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Loyalty accounts are searched in the accounts group as cash/bank ledgers of the
            // header branch.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList,
                MasterType.CashBankLedger, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Method to On Body Unit Loyality Account Combobox PreviewKeyDown
        /// </summary>
        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation uses the same group, ledger type and branch as typing for this combo.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e,
                _viewModel.LoyalityAccountList, MasterType.CashBankLedger, _viewModel._headerData.Branch);
        }

        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion

        #region OldGoldAccount

        /// <summary>
        /// Method to On Body Unit OldGold Account Combobox PreviewtextInput
        /// </summary>
        private void comboOldGoldAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Old-gold accounts use the cash, bank and OD accounts group rather than the loyalty
            // combo's accounts group, with the same ledger type and branch filter.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox,
                e, _viewModel.OldGoldAccountList, MasterType.CashBankLedger, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Method to On Body Unit OldGold Account Combobox PreviewKeyDown
        /// </summary>
        private void comboOldGoldAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
             ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e,
                _viewModel.OldGoldAccountList, MasterType.CashBankLedger, _viewModel._headerData.Branch);
        }

        private void comboOldGoldAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion

        #region Stones

        /// <summary>
        /// Method to Open Stone Details Window
        /// </summary>
        private void btnStoneDetails_Click(object sender, RoutedEventArgs e)
        {
            // Works on the grid's current row and opens the stone window with that row's stone
            // list.
            PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData data = dgBody.CurrentCell.Item as PrivoLia.JewelleryModel.JewellerySalesInvoicesBodyData;
            StoneDeatilsWindowUC uc = new StoneDeatilsWindowUC(data.StonesDataSource);
            uc.cwin.ShowDialog();
            if (uc.cwin.OKClicked)
            {
                // After OK the row's stones are cleared first. The list is refilled only when
                // validation passes and the window returns at least one stone, and only then is
                // StoneDetailsListStr reset.
                data.StonesDataSource.Clear();
                if (uc.Validation())
                {                                      
                    if (uc._viewModel._stonesDataSource != null)
                    {
                        if (uc._viewModel._stonesDataSource.Count > 0)
                        {
                            data.StoneDetailsListStr = string.Empty;
                            foreach (var list in uc._viewModel._stonesDataSource)
                            {
                                // Each stone is copied into a new object instead of adding the
                                // window's own rows to the invoice row.
                                RalbeFen.Jewellery.StoneDeatilsData newData = StoneDetailsDataFilling(list, uc);
                                data.StonesDataSource.Add(newData);
                            }                            
                        }
                    }
                }
                // The totals below are recomputed from whatever the row's list now holds. For
                // example, stones with TotalValue 150 and 250 give StonesCharges 400, and an
                // emptied list gives zeros.
                uc._viewModel.UpdateFooterData();
                data.StoneCarat = data.StonesDataSource.Sum(x => x.StoneCarat);
                // StoneCF is set to the fixed value 0.2 regardless of the stones' own StoneCF
                // values.
                data.StoneCF = Convert.ToDecimal(0.2);
                data.StonesWeight = data.StonesDataSource.Sum(x => x.StoneWeight);
                data.StonesCharges = data.StonesDataSource.Sum(x => x.TotalValue);
            }
            
        }

        /// <summary>
        /// Method to Stone Details Data Filling
        /// </summary>
        private RalbeFen.Jewellery.StoneDeatilsData StoneDetailsDataFilling(RalbeFen.Jewellery.StoneDeatilsData data, RalbeFen.Jewellery.StoneDeatilsWindowUC uc)
        {
            // The copy is built against the window's view model and carries over stone, carat, CF,
            // weight, charge and total value. Any other fields keep the values the constructor
            // gives them.
            RalbeFen.Jewellery.StoneDeatilsData newData = new RalbeFen.Jewellery.StoneDeatilsData(uc._viewModel);
            newData.Stone = data.Stone;
            newData.StoneCarat = data.StoneCarat;
            newData.StoneCF = data.StoneCF;
            newData.StoneWeight = data.StoneWeight;
            newData.StoneCharge = data.StoneCharge;
            newData.TotalValue = data.TotalValue;
            return newData;
        }

        #endregion

        #region OldGold

        /// <summary>
        /// Method to Open OldGold Window
        /// </summary>
        private void btnOldGold_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as payments: existing old-gold rows are handed over only when there are
            // some. After OK the list is taken back only if validation passes, while the old-gold
            // summary is refreshed either way.
            OldGoldWindowUC uc = new OldGoldWindowUC(_viewModel._oldGoldDataSource);
            if (_viewModel._oldGoldDataSource.Count > 0)
            {
                uc._viewModel._oldGoldDataSource = _viewModel._oldGoldDataSource;
                uc.dgBody.ItemsSource = uc._viewModel._oldGoldDataSource;
            }
            uc.cwin.ShowDialog();
            if (uc.cwin.OKClicked)
            {
                if (uc.Validation())
                {
                    _viewModel._oldGoldDataSource = uc._viewModel._oldGoldDataSource;
                }
                _viewModel.UpdateOldGoldSummary();
            }
               
        }

        #endregion

        #region LoyaltyCard Events

        /// <summary>
        /// Method to  Get Customer Loyality Points And Customer Information On Lost Focus
        /// </summary>
        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Card-number details are fetched first, and then the party balance is set from the
            // card number.
            GetCustomerLoyalityPointsAndCustomerInfoNew();
            _viewModel.SetPartyBalanceByLCardNo();
        }

        /// <summary>
        /// Method to  Get Customer Loyality Points And Customer Information On ByMobileNo
        /// </summary>
        private void txtMobileNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same lookup as the lost-focus handler. When both options are on, the
            // loyalty lookup wins over fetching the customer name.
            if (e.Key == Key.Return)
            {
                if (LoginUserOptions.EnableLoyalityPoints)
                    GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
                else if (LoginUserOptions.FetchCustomerNameByMobileNo)
                    GetCustomerDataBasedOnMobileNumber();
            }
        }

        /// <summary>
        /// Method to  Get Customer Loyality Points And Customer Information On LostFocus By MobileNo
        /// </summary>
        private void txtMobileNo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableLoyalityPoints)
                GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
            else if (LoginUserOptions.FetchCustomerNameByMobileNo)
                GetCustomerDataBasedOnMobileNumber();
        }

        /// <summary>
        /// Method to  Get Customer Loyality Points By MobileNo
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfobyMobileNo()
        {
            // Previous loyalty values are cleared before the lookup, so an empty mobile number
            // leaves them cleared.
            ClearValuesOfLoyalityPoints(false);
            if (!string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
            {
                // The request is <LoyalityPoints><LoyalityPointsData
                // MobileNo="..."/></LoyalityPoints>. It is sent under the FetchLoyalityPoints
                // procedure name with the LoyalityPoints transaction type.
                XElement ele = new XElement("LoyalityPoints",
                               new XElement("LoyalityPointsData",
                               new XAttribute("MobileNo", _viewModel._headerData.MobileNo)));
                string returnResult = dch.GetResultFromDataBase(SPName.FetchLoyalityPoints.ToString(),
                    ele, TransType.LoyalityPoints.ToString());
                if (!string.IsNullOrEmpty(returnResult))
                {
                    // The result string is split into a list of elements, and the count decides
                    // between the single-match path and the several-match path.
                    List<XElement> xelementlist = abh.GetXelementListByGivenString(returnResult);
                    if (xelementlist != null && xelementlist.Count > 0)
                    {
                        // With one match, the whole result is parsed and its direct children are
                        // read by name. LoyalityPointsData loads the points and sets the
                        // card-based party balance, CollectionData fills the customer details, and
                        // any other name is ignored.
                        if (xelementlist.Count == 1)
                        {
                            XElement xEle = XElement.Parse(returnResult);
                            foreach (XElement xele in xEle.Elements())
                            {
                                if (xele.Name.ToString() == "LoyalityPointsData")
                                {
                                    LoyaltyPoints(xele, true);
                                    _viewModel.SetPartyBalanceByLCardNo();
                                }
                                if (xele.Name.ToString() == "CollectionData")
                                {
                                    WithoutLoyalityCard(xele);
                                }
                            }
                        }
                        else
                        {
                            // With several matches, a DuplicateMobileNoPopUpUC is built from them
                            // and the menu item id. When its OKClicked is set, its xEle is applied
                            // as the loyalty data and the party balance is set again.
                            DuplicateMobileNoPopUpUC uc = new DuplicateMobileNoPopUpUC(xelementlist, _fmData.MenuItemId);
                            if (uc.cwin.OKClicked)
                            {
                                LoyaltyPoints(uc.xEle, true);
                                _viewModel.SetPartyBalanceByLCardNo();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to Get Customer Information If No LCardNo
        /// </summary>
        private void WithoutLoyalityCard(XElement xele)
        {
            // Each attribute is copied only when present. For example, an element carrying only
            // CustomerName updates the customer name and leaves MobileNo and Email as they were.
            if (xele.Attribute("CustomerName") != null)
                _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;

            if (xele.Attribute("MobileNo") != null)
                _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;

            if (xele.Attribute("Email") != null)
                _viewModel._headerData.Email = xele.Attribute("Email").Value;
        }
        #endregion

       
    }
}
