/*
 * Code-behind for the header, body grid and summary controls of a point-of-sale voucher screen
 * that keeps its state in the shared _viewModel (_headerData, _bodyDataSource, _summaryData).
 * Branch and location choices cascade: the branch fills the location list, and branch plus
 * location fill the storage-bin list. Screen configuration XML is read once to set SMS/email
 * flags, lay out panels, record required and colour columns and configure the body grid, and the
 * loaded party is then snapshotted. Party changes drop pending rows. Checkbox handlers rewrite
 * discounts and cash/card splits on the body rows and summary, and copy-voucher entry parses a
 * series/number pair and refills the screen from the returned XML.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSNewUC.xaml
    /// </summary>
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        /// <summary>
        /// Rebuilds the location list for the current branch, or sets an empty list when there is
        /// no branch or its Id is not positive. It then rebuilds the bins, so the bin list always
        /// matches the current branch and location pair.
        /// </summary>
        private void SelectionChangedForBranchCB()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0) { _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id); }
            else { _viewModel.LocationList = new List<CommonMstData>(); }
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();
        }

        /// <summary>
        /// A new location only changes the storage bins, so the location list is left as it is.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        /// <summary>
        /// Bins are loaded only when both the branch and the location have a positive Id; if either
        /// is missing the combo gets an empty list. The result is kept in _viewModel.StorageBinList
        /// and bound directly.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else _viewModel.StorageBinList = new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// Reads the role- and menu-specific configuration element. With no element, only
        /// LoadPartyConfigValues runs at the end.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement masterElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            // The flags are stored as "0"/"1" text and go through Convert.ToInt32 before
            // Convert.ToBoolean, so "1" gives true and "0" gives false. Any non-numeric value
            // throws here.
            if (masterElement != null && masterElement.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(masterElement.Attribute("SendSMS").Value));
            }
            if (masterElement != null && masterElement.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(masterElement.Attribute("SendEmail").Value));
            }
            if (masterElement != null && masterElement.HasElements)
            {
                // Only children named "Header" or "Body" are acted on; any other child is ignored.
                foreach (XElement mainElement in masterElement.Elements())
                {
                    if (mainElement.Name.ToString() == "Header")
                    {
                        // The same list of header field elements drives every panel below. Each
                        // helper call lays out one wrap panel against its own data object:
                        // article, header or summary.
                        List<XElement> configList = mainElement.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configList, _viewModel._articlesData, wpColorSizeQty);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configList, _viewModel._articlesData, wpProductDesc);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configList, _viewModel._articlesData, wpBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configList, _viewModel._articlesData, wpImage);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configList, _viewModel._articlesData, wpArticleHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(configList, _viewModel._articlesData, wpDescriptionExecutive);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(configList, _viewModel._summaryData, wpCollection);
                        ch.GetTopFieldsConfiguraion(configList, wpVoucherDisplay);

                        // Column names of fields marked IsRequired="1" are appended to the article
                        // required list, which is not cleared here. Every field element is
                        // expected to carry an IsRequired attribute.
                        List<XElement> uirList = configList.Where(x => x.Attribute("IsRequired").Value.Equals("1")).ToList();
                        if (uirList != null && uirList.Count > 0) { _viewModel._articleUserDefinedRequiredList.AddRange(uirList.Select(x => x.Attribute("ColumnName").Value)); }

                        if (mainElement != null && mainElement.HasElements)
                        {
                            // A field that has a ColumnColor or RowColor child is added to both
                            // the summary colour list and colorsColumnXEle. The add happens once
                            // per child element of that field.
                            foreach (XElement mainElement1 in mainElement.Elements())
                            {
                                if ((mainElement1.Element("ColumnColor") != null || mainElement1.Element("RowColor") != null) && mainElement1.HasElements)
                                {
                                    foreach (XElement xe in mainElement1.Elements())
                                    {
                                        _viewModel._summaryData.ColorXElementList.Add(mainElement1);
                                        colorsColumnXEle.Add(mainElement1);
                                    }
                                }
                            }
                        }
                    }
                    else if (mainElement.Name.ToString() == "Body")
                    {
                        // Body configuration is handed to the helper together with the body and
                        // footer grids. userRequiredBodyDict is passed by ref, so the helper fills
                        // the dictionary this class keeps.
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, mainElement, ref userRequiredBodyDict);
                    }
                }
            }
            LoadPartyConfigValues();
        }

        /// <summary>
        /// Keeps the party that was loaded and whether the party combo was enabled, so the view
        /// model can compare with them later. It runs after configuration, so the snapshot reflects
        /// the configured state.
        /// </summary>
        private void LoadPartyConfigValues()
        {
            _viewModel._configurationParty = _viewModel._headerData.Party;
            _viewModel.isPartyEnabled = comboParty.IsEnabled;
        }

        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// When there is more than one body row, only rows with PendingTypeId 0 are kept. For
        /// example, 4 rows of which 2 came from pending bills leave 2 rows. A single row is never
        /// filtered.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            #region Start Clearing Chosen Bill Details
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // A new ObservableCollection replaces the old one, so the grid's ItemsSource has
                // to be reassigned for the grid to show it.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<AccPOSNewBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());

                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }

            // Totals are recomputed even when no rows were removed. In new entries the Adjusted
            // amount is also reset when the sales-order adjustment option is on.
            _viewModel.UpdateSummaryData();
            if (!editMode)
            {
                if (LoginUserOptions.AdjustSalesOrderValue) _viewModel._summaryData.Adjusted = decimal.Zero;
            }

            #endregion ENd Clearing Chosen Bill Details
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The party search draws on customer accounts together with cash, bank and OD accounts
            // for the current branch, and fills _viewModel.PartyList.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboSalesAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedForSalesAccountCB();
        }

        /// <summary>
        /// The round-off account is reset first. When a header sales account is chosen and
        /// product-wise sales accounts are off, every body row takes the header account.
        /// </summary>
        private void SelectionChangedForSalesAccountCB()
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (_viewModel._headerData.SalesAccount != null && _viewModel._headerData.SalesAccount.Id > 0)
            {
                // In this branch and the else branch below, each row's product preferences are
                // read, but no row's SalesAccount is assigned.
                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                {
                    foreach (var v in _viewModel._bodyDataSource)
                    {
                        var aip = _viewModel._mph.GetMstPreferencesDataByGivenId(v.Product.Id);
                    }
                }
                else
                {
                    foreach (var v in _viewModel._bodyDataSource)
                    {
                        v.SalesAccount = _viewModel._headerData.SalesAccount;
                    }
                }
            }
            else
            {
                foreach (var v in _viewModel._bodyDataSource)
                {
                    var aip = _viewModel._mph.GetMstPreferencesDataByGivenId(v.Product.Id);
                }
            }
        }

        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Search input for sales accounts is scoped to the current branch and fills
            // _viewModel.SalesAccountList.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.SalesAccounts, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.CashAccounts, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// When the card-account label carries group ids, the search is limited to masters under
        /// those groups. Otherwise it falls back to the plain card-account list in
        /// _viewModel.CardAccountList.
        /// </summary>
        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> lstCardParentId = GetCardAccountParentIdList();
            if (lstCardParentId != null && lstCardParentId.Count > 0) { ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.CardAccounts, sender as ComboBox, e, MasterType.MasterGroup, lstCardParentId); }
            else { ch.comboCommonMstPreviewTextInput(MstTypeId.CardAccounts, sender as ComboBox, e, _viewModel.CardAccountList, MasterType.Master); }
        }

        private void comboCardAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<long> lstCardParentId = GetCardAccountParentIdList();
            if (lstCardParentId != null && lstCardParentId.Count > 0) { ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.CardAccounts, sender as ComboBox, e, MasterType.MasterGroup, lstCardParentId); }
            else { ch.ComboMastersPreviewKeyDown(MstTypeId.CardAccounts, sender as ComboBox, e, _viewModel.CardAccountList, MasterType.Master, 0L); }
        }

        private void comboCardAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Takes GroupId from the first CustomLabel inside spCardAccount and splits it on commas,
        /// so "12,15" gives [12, 15]. With no label or an empty GroupId the list is empty. A
        /// segment that is not a number, such as the empty part of "12,", makes Convert.ToInt64
        /// throw.
        /// </summary>
        private List<long> GetCardAccountParentIdList()
        {
            List<long> lstCardParentId = new List<long>();
            string cardAccountGroupIds = string.Empty;
            List<ControlFactory.CustomLabel> cardAccLabelList = spCardAccount.Children.OfType<ControlFactory.CustomLabel>().ToList();
            if (cardAccLabelList != null && cardAccLabelList.Count > 0) cardAccountGroupIds = cardAccLabelList[0].GroupId;
            if (!string.IsNullOrEmpty(cardAccountGroupIds))
            {
                string[] splitCardAccountGroupIds = cardAccountGroupIds.Split(',');
                if (splitCardAccountGroupIds != null && splitCardAccountGroupIds.Count() > 0)
                {
                    foreach (string s in splitCardAccountGroupIds)
                    {
                        lstCardParentId.Add(Convert.ToInt64(s));
                    }
                }
            }
            return lstCardParentId;
        }

        private void comboPriceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The product list depends on the price list only when price-list-wise products are
            // enabled.
            if (LoginUserOptions.EnablePriceListWiseProducts) LoadedForProductComboBox();
        }

        /// <summary>
        /// With article group ids present, products are fetched under the PriceList master type and
        /// those parent ids, matching any name ("%"). Otherwise the non-serial product list is
        /// loaded and cached in WSProductList as well. Either way the result replaces
        /// comboArticle's items.
        /// </summary>
        private void LoadedForProductComboBox()
        {
            List<CommonMstData> lstProducts = new List<CommonMstData>();
            List<long> parentIdsList = GetParentIdList();
            if (parentIdsList != null && parentIdsList.Count > 0)
            {
                List<int> mstTypeIds = new List<int> { Convert.ToInt32(MstTypeId.PriceList) };
                lstProducts = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIds, MasterType.ProductGroup_With_NonSerialBatch, "%", parentIdsList);
            }
            else
            {
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
                lstProducts = _viewModel.WSProductList;
            }

            comboArticle.ItemsSource = lstProducts;
        }

        /// <summary>
        /// Same parsing as GetCardAccountParentIdList but reads the first CustomLabel in spArticle.
        /// An empty result makes the product load fall back to the full non-serial list.
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> parentIdsList = new List<long>();
            string nameofgroupids = string.Empty;
            List<ControlFactory.CustomLabel> customLabelList = spArticle.Children.OfType<ControlFactory.CustomLabel>().ToList();
            if (customLabelList != null && customLabelList.Count > 0) nameofgroupids = customLabelList[0].GroupId;
            if (!String.IsNullOrEmpty(nameofgroupids))
            {
                string[] splitNameOfGroupIds = nameofgroupids.Split(',');
                if (splitNameOfGroupIds != null && splitNameOfGroupIds.Count() > 0)
                {
                    foreach (string s in splitNameOfGroupIds)
                    {
                        parentIdsList.Add(Convert.ToInt64(s));
                    }
                }
            }
            return parentIdsList;
        }

        /// <summary>
        /// Row headers are 1-based, so the row at index 0 shows "1".
        /// </summary>
        public void dgArticles_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgArticles_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete only acts after a row-number click has switched the grid to FullRow
            // selection; in any other mode the method returns and the selection unit stays
            // unchanged.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit != DataGridSelectionUnit.FullRow) { return; }
                var SelectedRow = dgBody.CurrentCell;
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    AccPOSNewBodyData data = dgBody.CurrentCell.Item as AccPOSNewBodyData;
                    if (data != null)
                    {
                        var resultantMessageBoxStatus = msh.MessageBox(MessageType.Success, "Are you sure, want to delete the Row?", true);
                        if (resultantMessageBoxStatus)
                        {
                            // Besides the selected row, rows whose RNo equals the selected row's
                            // 1-based position are removed. A selected row at index 2 also removes
                            // rows with RNo 3. ToList runs the filter fully before any removal, so
                            // IndexOf still sees the original order.
                            var rnoData = _viewModel._bodyDataSource.Where(x => x.RNo.Equals(_viewModel._bodyDataSource.IndexOf(data) + 1)).ToList();
                            if (rnoData != null && rnoData.Count > 0)
                            {
                                foreach (var v in rnoData)
                                {
                                    _viewModel._bodyDataSource.Remove(v);
                                }
                            }
                            _viewModel._bodyDataSource.Remove(data);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            // The removed row goes into beforeEditingList so that deletions made
                            // while editing a saved voucher stay recorded.
                            _viewModel.beforeEditingList.Add(data);
                            msh.MessageBox(MessageType.Success, "Row deleted successfully");
                            _viewModel.UpdateSummaryData();
                        }
                    }
                }
                // Selection is set back to cell mode so a later Delete keypress does not remove
                // rows until a row number is clicked again.
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        /// <summary>
        /// Same deletion as the Delete-key handler, without the FullRow check. After the totals
        /// update it also runs the duplicate-product check on the remaining rows.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var SelectedRow = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                AccPOSNewBodyData data = dgBody.CurrentCell.Item as AccPOSNewBodyData;
                if (data != null)
                {
                    var resultantMessageBoxStatus = msh.MessageBox(MessageType.Success, "Are you sure, want to delete the Row?", true);
                    if (resultantMessageBoxStatus)
                    {
                        var rnoData = _viewModel._bodyDataSource.Where(x => x.RNo.Equals(_viewModel._bodyDataSource.IndexOf(data) + 1)).ToList();
                        if (rnoData != null && rnoData.Count > 0)
                        {
                            foreach (var v in rnoData)
                            {
                                _viewModel._bodyDataSource.Remove(v);
                            }
                        }
                        _viewModel._bodyDataSource.Remove(data);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.beforeEditingList.Add(data);//condition added for deleted rows in while opening for editing
                        msh.MessageBox(MessageType.Success, "Row deleted successfully");
                        _viewModel.UpdateSummaryData();
                        _viewModel.DoNotAllowDuplicateProductsInSales();
                    }
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Numbers the realized rows in descending order. With rowCount 3 the headers become 3, 2,
        /// 1. Rows that have no generated container are skipped but still use up a number.
        /// </summary>
        public void RefreshingDataGridRowHeaderByRowDeletion(DataGrid dataGrid, int rowCount)
        {
            int initialIndex = rowCount;
            for (int i = 0; i < rowCount; i++)
            {
                var rx = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(i);
                if (rx != null) { rx.Header = initialIndex; }
                initialIndex--;
            }
        }

        /// <summary>
        /// Clicking the row-number cell selects the whole current row. This FullRow mode is what
        /// the Delete-key handler requires.
        /// </summary>
        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as AccPOSNewBodyData;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void txtEmail_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEmail.SelectAll();
        }

        private void txtAddress3_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress3.SelectAll();
        }

        private void txtAddress2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress2.SelectAll();
        }

        private void txtAddress1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress1.SelectAll();
        }

        private void txtCustomer_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCustomer.SelectAll();
        }

        /// <summary>
        /// Paired with txtCard_GotFocus: if the Card amount is the same on leaving as on entering,
        /// Cash is put back to its value from when focus arrived. Any Cash change made while in the
        /// box is undone unless Card itself changed.
        /// </summary>
        private void txtCard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.Card == previousCard)
            {
                _viewModel._summaryData.Cash = previousCash;
            }
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero exchange rate is replaced by 1 when focus leaves, so amounts converted with
            // it are not zeroed. Any non-zero value is kept.
            if (_viewModel._headerData.ExchangeRate == decimal.Zero)
            {
                _viewModel._headerData.ExchangeRate = decimal.One;
            }
        }

        private void txtQty_GotFocus(object sender, RoutedEventArgs e)
        {
            txtQty.SelectAll();
        }

        private void txtBarcode_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBarcode.SelectAll();
        }

        /// <summary>
        /// Snapshots Cash and Card for the comparison in txtCard_LostFocus.
        /// </summary>
        private void txtCard_GotFocus(object sender, RoutedEventArgs e)
        {
            previousCash = _viewModel._summaryData.Cash;
            previousCard = _viewModel._summaryData.Card;
        }

        private void chbxIsComplementary_Checked(object sender, RoutedEventArgs e)
        {
            Complementary();
        }

        private void chbxIsComplementary_Unchecked(object sender, RoutedEventArgs e)
        {
            Complementary();
        }

        /// <summary>
        /// Both checkbox events call this and branch on IsComplementary. With an empty body nothing
        /// changes, including the read-only state of the discount columns.
        /// </summary>
        private void Complementary()
        {
            int forEacheCount = 0;
            foreach (var v in _viewModel._bodyDataSource)
            {
                if (forEacheCount < _viewModel._bodyDataSource.Count)
                {
                    forEacheCount++;
                    // A complementary bill gets a 100% discount on every row and locked discount
                    // columns. FinalNet becomes Net minus the bill discount after net, and the
                    // totals are recomputed after each row.
                    if (_viewModel._summaryData.IsComplementary == 1)
                    {
                        v.DiscRate = 100;
                        dgtcDiscRate.IsReadOnly = true;
                        dgtcDisc.IsReadOnly = true;
                        v.FinalNet = v.Net - v.BillDiscAfterNet;
                        _viewModel.UpdateSummaryData();
                    }
                    else
                    {
                        // Turning complementary off sets each row's discount rate to zero and
                        // unlocks the columns. FinalNet is not recomputed here.
                        v.DiscRate = decimal.Zero;
                        dgtcDiscRate.IsReadOnly = false;
                        dgtcDisc.IsReadOnly = false;
                    }
                }
            }
        }

        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            // The balance is BillValue minus the credit voucher, exchange and adjusted amounts,
            // and all of it goes to Card. For example 1000 − 200 − 0 − 100 = 700 goes to Card. A
            // zero or negative balance gives 0, and Cash is always cleared.
            if (_viewModel._summaryData.BillValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.Adjusted > decimal.Zero) _viewModel._summaryData.Card = _viewModel._summaryData.BillValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.Adjusted;
            else _viewModel._summaryData.Card = decimal.Zero;
            _viewModel._summaryData.Cash = decimal.Zero;
        }

        private void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirror of the checked case: the same balance moves to Cash and Card is cleared.
            if (_viewModel._summaryData.BillValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.Adjusted > decimal.Zero) _viewModel._summaryData.Cash = _viewModel._summaryData.BillValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.Adjusted;
            else _viewModel._summaryData.Cash = decimal.Zero;
            _viewModel._summaryData.Card = decimal.Zero;
        }

        private void chbxApplyBillDisc_Checked(object sender, RoutedEventArgs e)
        {
            spTotalBillDisc.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hiding the bill-discount panel also zeroes the total and each row's bill discount, so no
        /// hidden discount remains on the voucher.
        /// </summary>
        private void chbxApplyBillDisc_Unchecked(object sender, RoutedEventArgs e)
        {
            spTotalBillDisc.Visibility = Visibility.Collapsed;
            _viewModel._summaryData.TotalBillDisc = decimal.Zero;
            foreach (var v in _viewModel._bodyDataSource)
            {
                v.BillDisc = decimal.Zero;
            }
        }

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Import mode resets the body to one blank row, clears edit mode and recolours the
            // last voucher number. Header fields are then copied into the body grid as columns and
            // hidden from the header. The file-import buttons become visible last.
            if (_viewModel._summaryData.Import == 1)
            {
                ClearingBodyValues();
                AccPOSNewBodyData sobdata = new AccPOSNewBodyData(_viewModel);
                _viewModel._bodyDataSource.Add(sobdata);
                dgBody.ItemsSource = _viewModel._bodyDataSource;
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int enableFieldCount = 0;
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        enableFieldCount++;
                    }
                }
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Leaving import mode resets the whole transaction through RefreshTransaction.
            if (_viewModel._summaryData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type T. Each
        /// child is checked before its own children, and the result is null when nothing matches.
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

        private void btnCopyVNoFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo(txtCopyVNo.Text.Trim());
        }

        /// <summary>
        /// Blank input does nothing. The helper splits the text into series and number; an empty
        /// series shows "Invalid Voucher Series".
        /// </summary>
        private void ValidCopyVNo(string text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                string[] vSAndVN = vsd.GetVoucherSeriesAndVoucherNoBySpliting(text);
                string voucherSeries = vSAndVN[0];
                if (!String.IsNullOrEmpty(voucherSeries.ToLower()))
                {
                    // A number part that is not a valid int, or a missing second element, lands in
                    // the catch and shows the same "Invalid Voucher Number" message as an empty
                    // number.
                    try
                    {
                        string vn = vSAndVN[1];
                        if (!String.IsNullOrEmpty(vn))
                        {
                            int voucherNo = Convert.ToInt32(vSAndVN[1]);
                            DoCopyVNoFillMechanism(voucherSeries, voucherNo);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Success, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// The copy transaction id is reset before fetching, so the copied data is treated as a new
        /// entry. The returned string must be XML; it is parsed and passed on with false. Parse or
        /// fill errors show their message.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                _viewModel._headerData.CopyVNoTransId = 0; //making 0 for new Entry
                string data = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);

                if (!String.IsNullOrEmpty(data))
                {
                    XElement xeData = XElement.Parse(data);

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(xeData, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
    }
}
