/*
 * Runs the extra workflows of the point-of-sale screen that are not in its main code: a product
 * search dialog, filling a sale from a copied voucher number, loyalty redemption and card issue,
 * adding an article as a body line, and Enter-key focus movement. Each handler reads and writes
 * the shared `_viewModel`: its header, article entry, summary and loyalty settings, and its
 * `_bodyDataSource` collection of body lines. Search-panel picks are merged into an existing body
 * line with the same key or appended as new lines, and then the dialog reopens. A copy voucher
 * number is split into series and number, fetched as XML and passed to the view model, and
 * optionally a second XML for barcode attributes follows. `isCtrlKeyDown` links the KeyDown and
 * KeyUp handlers so that Ctrl+F can open the search panel.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.Constants;
using RalbeFen.Transactions;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using TalleTor;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using System.Data;
using System.Windows.Controls.Primitives;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AccPOSWithoutFinancialPostingUC : UserControl, ITransaction
    {
        #region Events


        /// <summary>
        /// Invokes search panel
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                // The dialog is scoped to a storage bin, so a null bin or one with Id 0 goes to
                // the else branch, which asks for a bin and focuses its combo.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC uc = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow cwin = new CustomWindow(uc, "Add", "Close", "Search Panel");
                    cwin.Width = 1300;
                    cwin.Height = 520;
                    cwin.ShowDialog();
                    // Selected rows are read only after the user confirms with the OK button;
                    // closing the dialog any other way ends the method without changes.
                    if (cwin.OKClicked)
                    {
                        // Only search rows with QtyIssued above zero count as picks; rows left at
                        // zero are ignored.
                        List<AccountingPOSSearchPanelBodyData> selectedList = uc._searchPanelList.Where(x => x.QtyIssued > 0).ToList();

                        if (selectedList != null && selectedList.Count > 0)
                        {
                            foreach (var item in selectedList)
                            {
                                List<AccountingPOSBodyData> existingData = new List<AccountingPOSBodyData>();

                                // The condition reduces to EnableSM or EnableGarments or
                                // EnableFootwear. With any of them on, the longer key also
                                // compares MRP, purchase rate, sales rate, expiry date, margin and
                                // discount, so two batches of one product at different prices stay
                                // on separate lines. The shorter key is used only when all three
                                // options are off.
                                if (!(!LoginUserOptions.EnableSM && !LoginUserOptions.EnableGarments) || LoginUserOptions.EnableFootwear)
                                {
                                    // Barcode (against LineInfo) and StyleNo are compared without
                                    // regard to case through ToLower, and expiry is compared by
                                    // date only, ignoring the time of day.
                                    existingData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.Barcode.ToLower().Equals(item.LineInfo.ToLower()) && x.Color.Id.Equals(item.Color.Id) && x.Size.Id.Equals(item.Size.Id) &&
                                        item.MRP.Equals(x.MRP) && item.PRate.Equals(x.PRate) && item.SalesRate.Equals(x.SalesRate) && item.ExpiryDate.Date.Equals(x.ExpiryDate.Date) && x.MarginPercentage.Equals(item.MarginPercentage) && x.SaleDiscPercentage.Equals(item.SaleDiscPercentage) &&
                                        item.Rack.Id.Equals(x.Rack.Id) && item.StyleNo.ToLower().Equals(x.StyleNo.ToLower()) && item.UPLUG.Equals(x.UPLUG)).ToList();
                                }
                                else
                                {
                                    // The shorter key matches on product, barcode, color, size,
                                    // rack, style number and UPLUG only.
                                    existingData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.Barcode.ToLower().Equals(item.LineInfo.ToLower()) && x.Color.Id.Equals(item.Color.Id) && x.Size.Id.Equals(item.Size.Id) &&
                                     item.Rack.Id.Equals(x.Rack.Id) && item.StyleNo.ToLower().Equals(x.StyleNo.ToLower()) && item.UPLUG.Equals(x.UPLUG)).ToList();
                                }

                                // Only the first matching line is updated, even if several lines
                                // share the key.
                                if (existingData != null && existingData.Count > 0)
                                {
                                    // A merge is allowed only while the combined quantity stays
                                    // within the search row's AvailableQty. For example, an
                                    // existing 3 plus 2 issued against 4 available gives 5 > 4, so
                                    // the line is left unchanged and the notice is shown.
                                    if (existingData[0].Qty + item.QtyIssued <= item.AvailableQty)
                                    {
                                        existingData[0].Qty = existingData[0].Qty + item.QtyIssued;

                                        // The scheme rate replaces Rate once the merged total
                                        // reaches SchemeQty. For example, with SchemeQty 5 and an
                                        // existing 3 plus 2 issued, the total is 5 >= 5, so Rate
                                        // becomes BSchemeDiscRate. Below the threshold, Rate keeps
                                        // its previous value.
                                        if (item.BSchemeDiscRate > 0 && existingData[0].Qty >= item.SchemeQty)
                                            existingData[0].Rate = item.BSchemeDiscRate;

                                        // The scheme fields are overwritten from the latest search
                                        // row whether or not the scheme rate was applied.
                                        existingData[0].SchemeQty = item.SchemeQty;
                                        existingData[0].BSchemeDiscRate = item.BSchemeDiscRate;
                                        // Balance is recomputed for the header's branch, location
                                        // and bin after the quantity changes.
                                        existingData[0].Balance = existingData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, 
                                            _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, existingData[0].Product);
                                        // Summary totals are refreshed after each merged line, not
                                        // once at the end.
                                        _viewModel.UpdateSummaryData();
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Already Scanned or Qty exceeded.");
                                    }
                                }
                                else
                                {
                                    // A new body line is built around the view model. Product and
                                    // currency are reloaded by master id through `lh` rather than
                                    // taken from the search row objects.
                                    AccountingPOSBodyData data = new AccountingPOSBodyData(_viewModel);
                                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Product.Id.ToString());
                                    data.ConsignmentNo = item.ConsignmentNo;
                                    data.Brand = item.Brand;
                                    data.Category = item.Category;
                                    data.SubCategory = item.SubCategory;
                                    data.Type = item.Type;
                                    data.SubType = item.SubType;
                                    data.Style = item.Style;
                                    data.Variant = item.Variant;
                                    data.PartNo2 = item.PartNo2;
                                    data.ExpiryDate = item.ExpiryDate;
                                    data.ExpiryDateString = item.ExpiryDateAsddMMyyyy;
                                    data.Qty = item.QtyIssued;
                                    data.PRate = item.PRate;
                                    data.RatioWithoutVAT = item.RatioWithoutVAT;
                                    data.RatioWithVAT = item.RatioWithVAT;
                                    // Rate starts at the search row's SalesRate and DiscRate at
                                    // its SaleDiscPercentage; the scheme rule below may then
                                    // replace Rate.
                                    data.Rate = item.SalesRate;
                                    data.DiscRate = item.SaleDiscPercentage;

                                    // The same scheme rule as in the merge branch, tested against
                                    // the issued quantity alone.
                                    if (item.BSchemeDiscRate > 0 && data.Qty >= item.SchemeQty)
                                        data.Rate = item.BSchemeDiscRate;

                                    data.SchemeQty = item.SchemeQty;
                                    data.BSchemeDiscRate = item.BSchemeDiscRate;
                                    data.SaleDiscPercentage = item.SaleDiscPercentage;
                                    data.MarginPercentage = item.MarginPercentage;
                                    // The line's Rate came from item.SalesRate above; its
                                    // SalesRate property is filled from item.SRate.
                                    data.SalesRate = item.SRate;

                                    data.Size = item.Size;
                                    data.Color = item.Color;

                                    data.Rack = item.Rack;
                                    data.StyleNo = item.StyleNo;
                                    data.UPLUG = item.UPLUG;
                                    // Barcode is stored from LineInfo, which is the field the
                                    // match keys above compare against, so picking the same row
                                    // again merges into this line.
                                    data.Barcode = item.LineInfo;
                                    data.Currency = lh.GetMasterDataFromDataBaseUsingMstId(item.CurrencyId.ToString());
                                    data.ExchangeRate = item.ExchangeRate;
                                    data.MRP = item.MRP;

                                    // The header's executive is used only when the new line's
                                    // executive has Id 0.
                                    if(data.Executive.Id == 0)
                                        data.Executive = _viewModel._headerData.Executive;
                                    data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, data.Product);
                                    // The line is appended to `_bodyDataSource`, and the summary
                                    // is refreshed for it.
                                    _viewModel._bodyDataSource.Add(data);
                                    _viewModel.UpdateSummaryData();
                                }
                            }

                            // Work Around - Same data reload issue rectified here
                            uc.dynamicReport.dgReport.ItemsSource = null;
                            // The method calls itself to reopen the dialog after each confirmed
                            // round that had picks. The loop stops when the user closes without OK
                            // or confirms with every quantity at zero, and each round adds one
                            // nested call.
                            SearchPanel();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any exception in the search flow is passed to ch.WriteErrorLog with its message
                // only, and nothing is shown to the user.
                ch.WriteErrorLog(ex.Message);
            }
        }


        /// <summary>
        /// Validates copy voucher no
        /// </summary>
        private void ValidCopyVNo()
        {
            // Empty or whitespace-only text does nothing, with no message.
            if (!String.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // The trimmed text is split into two parts: result[0] is read as the series and
                // result[1] as the number.
                string[] result = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                String voucherSeries_Copy = result[0];
                if (!String.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    // The try block covers reading result[1] and the conversion, so a missing
                    // second part, a non-numeric number (FormatException) or one outside the int
                    // range (OverflowException) all end in the same "Invalid Voucher Number."
                    // notice.
                    try
                    {
                        String voucherNumber = result[1];
                        if (!String.IsNullOrEmpty(voucherNumber))
                        {
                            // Convert.ToInt32 accepts leading zeros, so "0042" becomes 42, while
                            // "42A" throws and is caught below.
                            int voucherNo_Copy = Convert.ToInt32(result[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Fills Copy Voucher No values
        /// </summary>
        /// <param name="voucherSeries_Copy"></param>
        /// <param name="voucherNo_Copy"></param>
        /// <returns></returns>
        private void DoCopyVNoFillMechanism(String voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // CopyVNoTransId is reset before the lookup so that an id from an earlier copy
                // does not remain. The barcode-attribute step reads this field, so it must run
                // after the fill below.
                _viewModel._headerData.CopyVNoTransId = 0;
                String ReturnResult = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!String.IsNullOrEmpty(ReturnResult))
                {
                    // XElement.Parse throws on malformed XML; the catch below shows the exception
                    // message as an Error.
                    XElement xele = XElement.Parse(ReturnResult);
                    _viewModel.FillValuesOfTheTransactionForCopyVNo(xele, false);

                    if (LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        // Barcode attributes are loaded only when the
                        // EnableCopyVNoBasedOnAvailableStock option is set, and they receive the
                        // same parsed voucher XML.
                        DoCopyVNoFillMechanismForBarcodeAttributes(xele);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fills Copy Voucher No values
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        private void DoCopyVNoFillMechanismForBarcodeAttributes(XElement xele)
        {
            try
            {
                // The query is keyed by the header's CopyVNoTransId as it stands after the voucher
                // fill. An empty result leaves the body untouched, with no message.
                String result = ch.GetCopyVNoDataForBarcodeAttributes(_viewModel._headerData.CopyVNoTransId);
                if (!String.IsNullOrEmpty(result))
                {
                    XElement ele = XElement.Parse(result);
                    // Both the attribute XML and the voucher XML are passed, so the view model can
                    // combine them.
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(ele, xele);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }






        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The account combo's key handling is forwarded with the accounts group, the loyalty
            // account list and the header branch.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
        }


        /// <summary>
        /// Popups sales rate modification
        /// </summary>
        private void chbxChangeSaleRate_Click(object sender, RoutedEventArgs e)
        {
            // The sender is cast as Button; any other sender gives null, and the click is ignored.
            Button button = sender as Button;
            if (button != null)
            {
                AccountingPOSBodyData obj = button.DataContext as AccountingPOSBodyData;
                // The row comes from the button's DataContext and must carry a product with Id
                // above 0.
                if (obj != null && obj.Product.Id > 0)
                {
                    RalbeFen.Transactions.SalesRateModificationUC uc = new RalbeFen.Transactions.SalesRateModificationUC(obj.RatioWithVAT, obj.RatioWithoutVAT, obj.Rate, obj.PRate, obj.ExchangeRate, obj.Currency.Id, obj.PrevPerc, obj.NewExchangeRate);
                    uc.cwin.ShowDialog();
                    // Only on OK are the sales rate, profit percentage and new exchange rate
                    // copied back to the row; cancelling leaves it unchanged.
                    if (uc.cwin.OKClicked)
                    {
                        obj.Rate = uc._data.SalesRate;
                        obj.PrevPerc = uc._data.ProfitPerc;
                        obj.NewExchangeRate = uc._data.NewExchangeRate;
                    }
                }
            }
        }



        /// <summary>
        /// Procedures to adding products in grid and calculations
        /// </summary>
        /// <param name="fromAdd"></param>
        private void AddingProductsDataToBody(bool fromAdd)
        {
            // Every path below ends with the pole display update at the end, except when no
            // product is selected.
            if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
            {
                AccountingPOSBodyData existingData;
                // Only a quantity of exactly zero is rejected here; negative quantities pass this
                // check.
                if (_viewModel._articlesData.Qty != 0)
                {
                    if (_viewModel.DoArticleUserDefinedRequiredValidationForShortageAdv())
                    {
                        int index = 0;
                        decimal result = 0;

                        // AddingProductsToBody reports whether it appended a new row and returns,
                        // through `index`, the row to highlight.
                        bool isNewRow = _viewModel.AddingProductsToBody(wpArticle.DataContext as AccountingPOSArticlesData, fromAdd, ref result, ref index);
                        // The negative-stock check runs after the row is already added or changed,
                        // so a failure must undo that change in the else branch.
                        if (_viewModel.CheckNegativeStockValidation())
                        {
                            _viewModel.UpdateSummaryData();
                            // On success the article entry is reset for the next scan: quantity 1,
                            // empty barcode, a fresh product and zeroed rates and balance.
                            _viewModel._articlesData.Qty = 1;
                            _viewModel._articlesData.AvailableQty = 0;
                            _viewModel._articlesData.Barcode = String.Empty;
                            _viewModel._articlesData.Product = new CommonMstData();
                            _viewModel._articlesData.Rate = 0;
                            _viewModel._articlesData.DiscRate = 0;
                            _viewModel._articlesData.VATRate = 0;
                            _viewModel._articlesData.ExpiryDate = DateTime.Now;
                            _viewModel._articlesData.Balance = 0;

                            GetBorderRowFocus(index);

                            // Keyboard focus goes to the barcode box, while the cash box text is
                            // selected, ready for overtyping.
                            txtBarcode.Focus();
                            txtCash.SelectAll();
                            comboArticle.SelectedIndex = -1;
                        }
                        else
                        {
                            if (isNewRow)
                            {
                                // Undoing a new row removes the last body line, which assumes the
                                // new row was appended at the end.
                                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                    _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }
                            else
                            {
                                List<AccountingPOSBodyData> existing = new List<AccountingPOSBodyData>();
                                // The product's base-unit data supplies IsSerialNoProduct, which
                                // decides how the quantity is rolled back below.
                                MstBaseUnitData value = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);
                                
                                if (LoginUserOptions.EnableSM)
                                {
                                    // With EnableSM the lookup also compares MRP, purchase rate,
                                    // sales rate and expiry date, mirroring the longer key used by
                                    // the search panel.
                                    existing = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id) && x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) &&
                                    x.Rate.Equals(_viewModel._articlesData.Rate) && x.DiscRate.Equals(_viewModel._articlesData.DiscRate) && _viewModel._articlesData.MRP.Equals(x.MRP) && _viewModel._articlesData.PRate.Equals(x.PRate) && _viewModel._articlesData.SalesRate.Equals(x.SalesRate) && _viewModel._articlesData.ExpiryDate.Date.Equals(x.ExpiryDate.Date)).ToList();
                                }
                                else {
                                    existing = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id) && x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) &&
                                    x.Rate.Equals(_viewModel._articlesData.Rate) && x.DiscRate.Equals(_viewModel._articlesData.DiscRate)).ToList();
                                }

                                if (existing != null && existing.Count > 0)
                                {
                                    // For the two listed barcode types the line is always reduced
                                    // by one. For any other type it is reduced only while its
                                    // quantity is below AvailableQty. For example, a quantity of 5
                                    // with 5 available stays 5, while 4 with 5 available becomes
                                    // 3.
                                    if (!value.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.WithoutSerialNoWithoutExpDate)) && !value.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.WithExpDateWithoutSerialNo)))
                                    {
                                        if (existing[0].Qty >= _viewModel._articlesData.AvailableQty)
                                        {

                                        }
                                        else
                                        {
                                            existing[0].Qty = existing[0].Qty - 1;
                                        }
                                    }
                                    else
                                    {
                                        existing[0].Qty = existing[0].Qty - 1;
                                    }
                                }
                            }
                            // The notice and the focus move to the quantity box follow the
                            // rollback in both the new-row and existing-row cases.
                            msh.MessageBox(MessageType.Information, "Negative stock not allowed.");
                            txtQty.Focus();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Articles.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Articles.");
                    comboArticle.Focus();
                }

                // The item under dgBody's current cell is cast to a body line, which gives null
                // when it is not one, and is passed to the pole display with mode 2.
                existingData = dgBody.CurrentCell.Item as AccountingPOSBodyData;

                POSPoleDisplayProcess(2, existingData);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Product.");
                comboArticle.Focus();
            }
        }

        /// <summary>
        /// Selects and blue highlights the border row
        /// </summary>
        /// <param name="index"></param>
        private void GetBorderRowFocus(int index)
        {
            var cur = dgBody.CurrentCell;

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // The index is the one returned by AddingProductsToBody, and a negative value
                // skips the selection step.
                int rowIndex = index;
                if (rowIndex >= 0 && dgBody.ItemsSource != null)
                {
                    // Rows that DataGridHelper.GetRow returns as null are skipped, both when
                    // selecting and when clearing.
                    DataGridRow row = DataGridHelper.GetRow(dgBody, rowIndex);
                    if (row != null)
                    {
                        row.IsSelected = true;
                    }
                }

                // Every other row is cleared so that only the target row stays selected. IndexOf
                // runs for each item, so the cost grows with the square of the line count.
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (_viewModel._bodyDataSource.IndexOf(item) != rowIndex)
                    {
                        DataGridRow row = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(item));
                        if (row != null)
                        {
                            row.IsSelected = false;
                        }
                    }
                }
            }
        }

        #endregion

        private void AccPOSWithoutFinancialPostingUC_KeyDown(object sender, KeyEventArgs e)
        {
            // Either Ctrl key sets the flag that the KeyUp handler checks.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }
        }

        private void AccPOSWithoutFinancialPostingUC_KeyUp(object sender, KeyEventArgs e)
        {
            // The flag is cleared on the first key release after Ctrl was pressed. Ctrl down, F
            // down, F up opens the panel, but releasing Ctrl before F clears the flag, and the F
            // release then does nothing.
            if (isCtrlKeyDown)
            {
                if (e.Key == Key.F)
                {
                    // The shortcut works only while the search button is visible, so hiding the
                    // button also disables Ctrl+F.
                    if (btnSearchPanel.Visibility == Visibility.Visible)
                    {
                        SearchPanel();
                    }
                }
                isCtrlKeyDown = false;
            }

        }


        private void btnLR_Click(object sender, RoutedEventArgs e)
        {
            // Redemption passes these gates in order: some points available, at least
            // MinimumPoints, then after the dialog value within BillValue, points within the
            // available points, and the MaxRedimPoints cap. For example, 80 available against a
            // minimum of 100 shows the notice with 100 rounded to two decimals.
            if (_viewModel._summaryData.AvailableLoyalityPoints > 0)
            {
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                {
                    LoyalityPointsUC loyalityPointsUC = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._summaryData.AvailableLoyalityPoints,
                        _viewModel._headerData.ExchangeRate, true);
                    CustomWindow cwin = new CustomWindow(loyalityPointsUC, "OK", "Cancel", "Loyality Redumption"); ;
                    cwin.Width = 200;
                    cwin.Height = 300;
                    cwin.ShowDialog();
                    if (cwin.OKClicked)
                    {
                        // The comparison uses <=, so a redemption value equal to BillValue is
                        // accepted.
                        if (loyalityPointsUC._pointsRedemptionData.TotalValue <= _viewModel._summaryData.BillValue)
                        {
                            if (loyalityPointsUC._pointsRedemptionData.RedimPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                            {
                                if (ValidationForMaxRedimPoints(loyalityPointsUC._pointsRedemptionData.RedimPoints))
                                {
                                    // The summary's redeemed points and value change only when
                                    // every check passes; any failure leaves the earlier values in
                                    // place.
                                    _viewModel._summaryData.RedimLoyalityPoints = loyalityPointsUC._pointsRedemptionData.RedimPoints;
                                    _viewModel._summaryData.RedimValue = loyalityPointsUC._pointsRedemptionData.TotalValue;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Redim Points Should Be Less Than Or Equal To Max Redim Points."
                                      + " Please Reassign The Redemption Points");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints."
                                    + " Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Redim Value Should Not Be Greater Than Or Equal To BillValue."
                                + " Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Available Loyality Points Are Less Than The Redemption Eligibilty Points("
                        + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2).ToString() + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Available Loyality Points To Redim");
            }
        }

        private bool ValidationForMaxRedimPoints(decimal redimPoints)
        {
            // A MaxRedimPoints of zero or less means no cap. With a cap of 500, 500 points pass
            // and 501 fail; with a cap of 0, any amount passes.
            if (_viewModel._loyalityPointsDefData.MaxRedimPoints > 0)
            {
                if (redimPoints <= _viewModel._loyalityPointsDefData.MaxRedimPoints)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            // The button passes false, so the card dialog opens without the header's customer
            // details.
            LoyalityCardIssueBtnClickProcess(false);
        }

        private void LoyalityCardIssueBtnClickProcess(bool isDefaultValues)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                List<PartyMstData> partyList = new List<PartyMstData>();
                // The party choices are limited to the first 50 returned for the parties group.
                partyList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup));
                LoyalityCardIssuesNewUC loyalityCardIssuesNewUC = new LoyalityCardIssuesNewUC(partyList, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
                // When true, the card number, mobile number, customer name, email, three address
                // lines and reference bill number are copied from the sale header into the dialog.
                if (isDefaultValues)
                {
                    loyalityCardIssuesNewUC._headerData.CardNo = _viewModel._headerData.CardNo;
                    loyalityCardIssuesNewUC._headerData.MobileNo = _viewModel._headerData.MobileNo;
                    loyalityCardIssuesNewUC._headerData.CustomerName = _viewModel._headerData.Customer;
                    loyalityCardIssuesNewUC._headerData.Email = _viewModel._headerData.Email;
                    loyalityCardIssuesNewUC._headerData.Address1 = _viewModel._headerData.Address1;
                    loyalityCardIssuesNewUC._headerData.Address2 = _viewModel._headerData.Address2;
                    loyalityCardIssuesNewUC._headerData.Address3 = _viewModel._headerData.Address3;
                    loyalityCardIssuesNewUC._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                }
                // The dialog is modal, and nothing is read back from it after it closes.
                loyalityCardIssuesNewUC.lciwin.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the branch.");
            }
        }

        private void btnLSD_Click(object sender, RoutedEventArgs e)
        {

        }

        private void comboArticle_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the first field that is both enabled and visible, in this
            // order: size, quantity, color, discount rate, discount, falling back to the Add
            // button. Because quantity is tested before color, color is reached only when the
            // quantity box is disabled or hidden.
            if (e.Key == Key.Return)
            {
                if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    txtQty.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus();
                    txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        private void comboExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the barcode box if it is usable, otherwise to the article
            // combo, and otherwise to the Add button.
            if (e.Key == Key.Return)
            {
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                }
                else if (comboArticle.IsEnabled && spArticle.Visibility == Visibility.Visible)
                {
                    comboArticle.Focus();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }
    }
}
