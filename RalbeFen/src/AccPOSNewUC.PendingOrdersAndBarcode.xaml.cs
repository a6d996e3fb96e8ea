/*
 * Handles the point-of-sale body: scanned barcodes and chosen articles become body rows, selected
 * pending sales orders are imported, header discounts are spread over rows, and the unit list for
 * the current article is built. A barcode typed in txtBarcode goes to the abh helper, which
 * returns a result string. That string is split into XElements, and one match (or one picked in a
 * popup) fills the article fields. AddingProductsDataToBody then validates the article, hands it
 * to the view model and resets the entry fields. All steps share _viewModel's header, article,
 * summary and body data, and rebind dgBody whenever the body collection may have been replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex;
using ZendaVan.Configuration;
using TalleTor.FusilEnums;
using Microsoft.Win32;
using System.Windows.Media;
using System.Drawing.Imaging;
using System.Windows.Interop;
using DevExpress.Xpf.Grid;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using TalleTor.DataModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using VoucherDataHelper = PrivoLia.Helpers.VoucherDataHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSNewUC.xaml
    /// </summary>
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        #region Method
        /// <summary>
        /// Checks run in a fixed order: a product with Id above zero, a non-zero quantity, then the
        /// user-defined required fields. Each failure shows its own message and adds nothing. Only
        /// the first failure reached is reported.
        /// </summary>
        private void AddingProductsDataToBody(bool fromAdd)
        {
            CommonMstData barcodeData = new CommonMstData();
            if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
            {
                // Only zero is rejected here, so a negative quantity passes this check.
                if (_viewModel._articlesData.Qty != 0)
                {
                    if (_viewModel.DoArticleUserDefinedRequiredValidation())
                    {
                        barcodeData = _viewModel._articlesData.Product;

                        // The view model fills Position and BarQty through ref. Position is the
                        // grid row that gets focus afterwards, and BarQty becomes LastQty.
                        int Position = 0;
                        Decimal BarQty = new Decimal();
                        bool IsValidQty = _viewModel.AddingProductsToBody(wpArticle.DataContext as AccPOSNewArticlesData, fromAdd, ref BarQty, ref Position);
                        // Runs before the stock check, so the discount columns are set for every
                        // add that passes validation.
                        SettingNonEditMode();
                        if (_viewModel.CheckNegativeStockValidation())
                        {
                            _viewModel.UpdateSummaryData();
                            // LastProduct is read before Product is replaced below; after that the
                            // name would belong to the new empty product.
                            _viewModel._articlesData.LastProduct = _viewModel._articlesData.Product.Name;
                            _viewModel._articlesData.LastQty = BarQty;
                            // Resets the entry area to its defaults so the next scan starts clean:
                            // quantity 1, no product, and zero rate, discount, VAT, exchange rate,
                            // currency, MRP and balance.
                            _viewModel._articlesData.Qty = 1;
                            _viewModel._articlesData.Barcode = string.Empty;
                            _viewModel._articlesData.Product = new CommonMstData();
                            _viewModel._articlesData.Unit = null;
                            _viewModel._articlesData.Color = null;
                            _viewModel._articlesData.Size = null;
                            _viewModel._articlesData.Rate = 0;
                            _viewModel._articlesData.DiscRate = 0;
                            _viewModel._articlesData.VATRate = 0;
                            _viewModel._articlesData.ExchangeRate = 0;
                            _viewModel._articlesData.CurrencyId = 0;
                            _viewModel._articlesData.MRP = 0;
                            _viewModel._articlesData.Balance = 0;
                            // Rebinds the grid because the view model's body collection can be a
                            // new instance, as ClearTheFilledPendingData creates.
                            dgBody.ItemsSource = _viewModel._bodyDataSource;
                            GetBorderRowFocus(Position);
                            ShowingFocusOnRecentlyAddedProduct(Position);
                            txtBarcode.Focus();
                            txtCash.SelectAll();
                            comboArticle.SelectedIndex = -1;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Negative stock not allowed.");
                            txtQty.Focus();
                        }
                        // The summary is recalculated on both the stock-allowed and negative-stock
                        // paths.
                        _viewModel.UpdateSummaryData();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please enter the required fields in Articles.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter the required fields in Articles.");
                    comboArticle.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Product.");
                comboArticle.Focus();
            }
            // Runs on every path, including each validation failure.
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }
        /// <summary>
        /// The counter never reaches Count inside the loop, so the check always passes. The
        /// columns' read-only state therefore follows IsComplementary (1 locks discount rate and
        /// amount) whenever the body has a row, and is left as it was when the body is empty.
        /// </summary>
        private void SettingNonEditMode()
        {
            int i = 0;
            foreach (var j in _viewModel._bodyDataSource)
            {
                if (i < _viewModel._bodyDataSource.Count)
                {
                    i++;
                    if (_viewModel._summaryData.IsComplementary == 1)
                    {
                        dgtcDiscRate.IsReadOnly = true;
                        dgtcDisc.IsReadOnly = true;
                    }
                    else
                    {
                        dgtcDiscRate.IsReadOnly = false;
                        dgtcDisc.IsReadOnly = false;
                    }
                }
            }
        }
        /// <summary>
        /// Sales orders are looked up with the POS pending sales contract menu item id.
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.SalesOrder, Convert.ToInt32(MenuItemId.PendingSalesContractForPOS));
        }
        /// <summary>
        /// Branch, party and currency are required in that order. A missing one shows a message and
        /// focuses its combo box.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // When the AdjustSalesOrderValue option is on, bills adjustment runs
                        // before the pending list is fetched, even if no pendings are found
                        // afterwards.
                        if (LoginUserOptions.AdjustSalesOrderValue)
                        {
                            DoSalesOrderBillsAdjustmentProcess();
                        }

                        PendingsHelper ph = new PendingsHelper();
                        // Pendings are filtered by party, branch, menu item, currency and the
                        // voucher date in yyyyMMdd form.
                        ObservableCollection<PendingsData> lstPendingsData = ph.GetPendingsDataForDeliveries(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (lstPendingsData.Count > 0)
                        {
                            PendingsWindow pw = new PendingsWindow(pendingType.ToString(), lstPendingsData);
                            pw.cwin.ShowDialog();
                            // If the dialog closes with nothing selected, the body is left
                            // untouched.
                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // Builds the request XML. With two selected vouchers the result is
                                // a PendingVouchersData element carrying MenuItemId and holding
                                // two VoucherData children, each with its VoucherNo.
                                XElement xePendings = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (var item in pw.SelectedVouchersList)
                                {
                                    XElement xeVoucher = new XElement("VoucherData", new XAttribute("VoucherNo", item));
                                    xePendings.Add(xeVoucher);
                                }
                                // Products for the selected vouchers come from the named stored
                                // procedure with the delivery note transaction type. A null or
                                // empty result ends the import silently.
                                XElement xeProductsInfo = ph.GetProductsXElementByGivenPendingsXElement(xePendings, SPName.USP_GET_POSPENDINGSPRODUCTSFORSALES, TransType.DlvNote);
                                if (xeProductsInfo != null && xeProductsInfo.HasElements)
                                {
                                    // Defaults to true. It is set to false, and rows of this
                                    // pending type removed first, only when the body has more than
                                    // one row, the control is not in edit mode, the type is a
                                    // sales order and the prompt returns false.
                                    bool IsClearDataFilling = true;
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        if (!editMode)
                                        {
                                            if (pendingType == PendingType.SalesOrder)
                                            {
                                                if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                                                {
                                                    IsClearDataFilling = false;
                                                    ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // In edit mode the prompt is skipped once and editMode
                                            // is cleared, so a later import in the same session
                                            // does prompt.
                                            editMode = false;
                                        }
                                    }
                                    XElement xeProductData = new XElement("Data");

                                    // The header is filled from the pending data only when FPH
                                    // equals 1.
                                    if (_viewModel._summaryData.FPH == 1)
                                    {
                                        _viewModel.HeaderFillingProcessForPendings(xeProductsInfo, pw.SelectedVouchersList.Count);
                                    }

                                    // Converts between the two PendingType enums by member name.
                                    // Enum.Parse throws if the target enum has no member with that
                                    // name.
                                    _viewModel.BodyFillingValuesForPendingSalesOrders(xeProductsInfo, xeProductData, IsClearDataFilling, (TalleTor.LandevelEnums.PendingType)Enum.Parse(typeof(TalleTor.LandevelEnums.PendingType), pendingType.ToString()));
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                                    _viewModel.UpdateSummaryData();


                                    if (pendingType == PendingType.SalesOrder)
                                    {
                                        // Voucher-wise adjustment runs only for sales orders, with
                                        // the option on, and when the body has at most two rows
                                        // after filling.
                                        if (LoginUserOptions.AdjustSalesOrderValue && !(_viewModel._bodyDataSource.Count > 2))
                                        {
                                            _viewModel.DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess();
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                comboBranch.Focus();
            }
        }
        /// <summary>
        /// Builds a new collection instead of removing rows in place, so the grid keeps showing the
        /// old one until ItemsSource is set again.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<AccPOSNewBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        /// <summary>
        /// Repeats the branch, party and currency guards and does nothing, with no message, if any
        /// is missing. The amount passed is BalanceTotal plus Adjusted; for example 900 and 100
        /// give 1000. The adjustment list edited in BillsAdjustment is then copied back to the view
        /// model.
        /// </summary>
        private void DoSalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement xe = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.SalesOrderBills, _viewModel._headerData.Currency, false);

                        BillsAdjustment ba = new BillsAdjustment(xe, (_viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted), editMode, false, _viewModel._billsAdjustmentsDataSource, true, Convert.ToInt32(MenuItemId.SalesOrderVsSalesVoucher));
                        _viewModel._billsAdjustmentsDataSource = ba._viewModel._billsAdjustmentsDataSource;
                    }
                }
            }
        }
        /// <summary>
        /// Copies the header discount percentage into DiscRate for each row whose product Id is
        /// above zero. The trailing ToList is what runs the lazy Select; without it no row would
        /// change.
        /// </summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.DiscRate = _viewModel._headerData.DiscPercentage;
                    return x;
                }).ToList();
            }
        }
        private void btnDiscFill_Click(object sender, RoutedEventArgs e)
        {
            DiscAmountFillProcess();
        }
        /// <summary>
        /// One body row receives the whole header discount amount. With several rows the amount is
        /// split by each row's share of total gross: rows of gross 300 and 100 with a discount of
        /// 40 get 30 and 10.
        /// </summary>
        private void DiscAmountFillProcess()
        {
            decimal sumOfTotalGross = 0;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // The product filter still applies, so a single row with product Id 0 gets
                // nothing.
                if (_viewModel._bodyDataSource.Count == 1)
                    _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.Disc = _viewModel._headerData.DiscAmount; return x; }).ToList();
                else
                {
                    // The total includes rows without a product, and those rows receive no share.
                    sumOfTotalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                    // A zero gross total skips the split, which avoids dividing by zero.
                    if (sumOfTotalGross != 0)
                        _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.Disc = (x.Gross / sumOfTotalGross) * _viewModel._headerData.DiscAmount; return x; }).ToList();
                }
            }
        }
        private void comboUnit_GotFocus(object sender, RoutedEventArgs e)
        {
            GetProductUnits(false);
        }
        /// <summary>
        /// Builds the unit list with the base unit first, then each alternative unit whose Id is
        /// not already listed. The list is cleared only when a product object exists.
        /// </summary>
        private void GetProductUnits(bool isKeyDown)
        {
            if (_viewModel._articlesData.Product != null)
            {
                _viewModel.UnitList.Clear();
                if (_viewModel._articlesData.Product.Id > 0)
                {
                    MstBaseUnitData mbuData = _viewModel._mph.GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);
                    _viewModel.UnitList.Add(mbuData.BaseUnit);
                    List<ItemAlternativeUnitsData> lstItemAltUnits = _viewModel._mph.GetMstAlternativeUnitsDataListByGivenId(_viewModel._articlesData.Product.Id);
                    if (lstItemAltUnits != null && lstItemAltUnits.Count > 0)
                    {
                        foreach (ItemAlternativeUnitsData proAltUnitsData in lstItemAltUnits)
                        {
                            List<CommonMstData> ExistingUnitList = _viewModel.UnitList.Where(x => x.Id.Equals(proAltUnitsData.AlternativeUnit.Id)).ToList();
                            if (ExistingUnitList != null && ExistingUnitList.Count == 0)
                                _viewModel.UnitList.Add(proAltUnitsData.AlternativeUnit);
                        }
                    }

                    // ItemsSource is set to null first so the combo box refreshes, since the same
                    // collection instance is assigned again.
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;

                    ItemPreferencesData proPrefData = _viewModel._mph.GetMstPreferencesDataByGivenId(_viewModel._articlesData.Product.Id);
                    // The product's preferred sales unit is the default when its Id is above zero;
                    // otherwise the base unit is used.
                    if (proPrefData.SalesUnit.Id > 0)
                    {
                        _viewModel._articlesData.Unit = proPrefData.SalesUnit;
                    }
                    else
                    {
                        _viewModel._articlesData.Unit = mbuData.BaseUnit;
                    }
                }
                else
                {
                    // For a product with Id 0 the combo box is rebound to the now empty list.
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;
                }
            }
        }
        private void txtNarration_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (IsShortCtrlKeyDown)
                {
                    if (e.Key.Equals(Key.I))
                    {
                        NotePadCallingforKeyUp(sender as TextBox);
                    }
                }
                IsShortCtrlKeyDown = false;
            }
            catch (Exception ex)
            {
                // Any exception in the handler is shown as a critical message instead of
                // propagating.
                msh.MessageBox(MessageType.Critical, ex.Message);
            }
        }
        private void comboExecutive_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the first enabled, visible entry point: barcode, then article,
            // then the Add button.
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

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab triggers a lookup, but not while IsDuplicateSMWindow is set.
            if ((e.Key == Key.Return || e.Key == Key.Tab) && !IsDuplicateSMWindow)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {

                    // The helper is given the article's barcode value, the storage bin and the
                    // barcode and branch controls, and it returns a string that BarcodeScaning
                    // parses.
                    string JSonResults = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._articlesData.Barcode, _viewModel._headerData.StorageBin, txtBarcode, comboBranch, null);
                    BarcodeScaning(JSonResults);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Branch && Barcode is Required.");
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtBarcode.Focus();
                    else
                        comboBranch.Focus();
                }
            }
        }
        /// <summary>
        /// No match clears the product and barcode and refocuses the barcode box. One match fills
        /// the article directly. Several matches open DuplicateBarcodePopUpUC, and fields are
        /// filled only if OK is clicked.
        /// </summary>
        private void BarcodeScaning(string result)
        {
            List<XElement> xElementList = abh.GetXelementListByGivenString(result);
            if (xElementList != null && xElementList.Count > 0)
            {
                if (xElementList.Count == 1)
                {
                    FillingValuesOfTheEnteredBarcode(xElementList[0]);
                    // After filling, focus goes to the first enabled, visible field among
                    // quantity, rate, discount rate and discount, with text selected; otherwise it
                    // goes to the Add button.
                    if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                    {
                        txtQty.Focus(); txtQty.SelectAll();
                    }
                    else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                    {
                        txtRate.Focus(); txtRate.SelectAll();
                    }
                    else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                    {
                        txtDiscRate.Focus(); txtDiscRate.SelectAll();
                    }
                    else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                    {
                        txtDisc.Focus(); txtDisc.SelectAll();
                    }
                    else
                    {
                        btnAdd.Focus();
                    }
                }
                else
                {
                    DuplicateBarcodePopUpUC dbUC = new DuplicateBarcodePopUpUC(xElementList, Convert.ToInt32(MenuItemId.SalesOrderVsSalesVoucher));
                    if (dbUC.cwin.OKClicked)
                    {
                        FillingValuesOfTheEnteredBarcode(dbUC.xEle);
                        if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                        {
                            txtQty.Focus(); txtQty.SelectAll();
                        }
                        else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                        {
                            txtRate.Focus(); txtRate.SelectAll();
                        }
                        else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                        {
                            txtDiscRate.Focus(); txtDiscRate.SelectAll();
                        }
                        else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                        {
                            txtDisc.Focus(); txtDisc.SelectAll();
                        }
                        else
                        {
                            btnAdd.Focus();
                        }
                    }
                }
                // Runs after any non-empty result, even when the popup was cancelled.
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
            else
            {
                // The product is set to null and then to a new empty instance, which leaves the
                // article with Id 0 so AddingProductsDataToBody rejects it.
                _viewModel._articlesData.Product = null;
                _viewModel._articlesData.Product = new CommonMstData();
                txtBarcode.Text = string.Empty;
                txtBarcode.Focus();
                txtBarcode.SelectAll();
            }
        }
        #endregion
    }
}
