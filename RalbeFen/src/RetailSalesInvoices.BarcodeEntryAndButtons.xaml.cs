/*
 * Handles barcode entry and the side buttons of the retail sales invoice screen. On Return or Tab
 * in the barcode box, the barcode is checked first against total stock, then looked up for the
 * selected storage bin. For wholesale bills a purchase rate is merged into that result. The result
 * then fills the shared staging row `_viewModel._articlesData`, and the product is either added to
 * the body or focus moves to the next editable price field. Button handlers open modal or modeless
 * windows for charges, credit vouchers, exchange, loyalty, barcode history and stock search, and
 * copy their accepted results back into the view model. Payment checkboxes split the bill between
 * cash and card, and copy-fill applies the header margin and discount to every body row.
 */
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen
{
    #region Namespaces
    #region System
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Xml.Linq;
    #endregion

    #region Other

    #endregion

    #region Fusil

    #region Constants
    #endregion

    #region Controls
    using GarlaRex;
    using GarlaRex.ControlFactory;
    #endregion

    #region DataModel
    using PrivoLia;
    #endregion

    #region Helpers
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.FusilEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    #endregion

    #region Tools
    #endregion

    #region Views
    using RalbeFen.FusilDynamicReports;
    using RalbeFen.LandevelDynamicReports;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
    #endregion
    #endregion
    #endregion

    public partial class RetailSalesInvoices : System.Windows.Controls.UserControl, ITransaction
    {
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Return and Tab both trigger the lookup, so a scanner that ends with either key works
            // the same way. Every other key is ignored here.
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                // Both a barcode and a storage bin with a positive id are needed, because the bin
                // id is sent to the bin-level query below. If either is missing, the else branch
                // warns and moves focus toward the branch selector or the barcode box.
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The first lookup takes no bin, so it tests whether the barcode exists in
                    // stock at all. A null result means neither the stock query nor, when negative
                    // stock is allowed, the item query returned anything, and that is reported as
                    // invalid or sold.
                    XElement resultXEle = GettingValuesOfTheEnteredBarcode(txtBarcode.Text);
                    if (resultXEle != null)
                    {
                        // The second lookup is scoped to the selected bin. Its result is null when
                        // the barcode exists elsewhere but not in this bin, and that case gives
                        // the "select proper bin" warning below.
                        XElement resultXEleData = GettingValuesOfTheEnteredBarcode(txtBarcode.Text, _viewModel._headerData.StorageBin.Id);
                        if (_viewModel._summaryData.WholeSaleBill == 1)
                        {
                            // Wholesale bills need a purchase rate that the bin lookup may not
                            // carry, so it is fetched separately and merged into the first "Data"
                            // child of the bin result.
                            XElement resultPurchaseRateXEle = GettingPurchaseRateOfTheSelectedProduct(txtBarcode.Text, _viewModel._headerData.StorageBin.Id);
                            if (resultPurchaseRateXEle != null)
                            {
                                foreach (XElement purchaseRateXEle in resultPurchaseRateXEle.Elements())
                                {
                                    // The attribute is added only while "Data" lacks it, so the
                                    // first purchase-rate element that has a PurchaseRate wins.
                                    // Later elements find the attribute already present and are
                                    // skipped. Adding a second attribute with the same name would
                                    // throw.
                                    if (resultXEleData != null && resultXEleData.Element("Data") != null && resultXEleData.Element("Data").Attribute("PurchaseRate") == null)
                                    {
                                        if (purchaseRateXEle.Attribute("PurchaseRate") != null)
                                            resultXEleData.Element("Data").Add(new XAttribute("PurchaseRate", purchaseRateXEle.Attribute("PurchaseRate").Value));
                                    }
                                }
                            }
                        }

                        if (resultXEleData != null)
                        {
                            // Color and size came from the barcode itself, so they are locked
                            // against manual change for this entry.
                            comboColor.IsEnabled = false;
                            comboSize.IsEnabled = false;

                            GetImageofTheEnteredBarcode(txtBarcode.Text);
                            // Each child element of the bin result is loaded into the staging row
                            // in turn. With AddProductsToBodyByScan every element is added to the
                            // body. Otherwise only the last element's values remain in the staging
                            // row when focus moves.
                            foreach (XElement dataXEle in resultXEleData.Elements())
                            {
                                FillingValuesOfTheEnteredBarcode(dataXEle);
                                if (LoginUserOptions.AddProductsToBodyByScan)
                                {
                                    AddingProductsDataToBody();
                                }
                                else
                                {
                                    // Focus goes to the first price field that is both enabled and
                                    // visible, in the order rate, discount rate, discount. If none
                                    // qualifies, it goes to the add button, so the cashier can
                                    // confirm with a single key.
                                    if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                                    {
                                        txtRate.Focus();
                                        txtRate.SelectAll();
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
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please Select Proper Bin.");
                            // The staging row is reset and the barcode box cleared and refocused,
                            // so the next scan starts from an empty entry.
                            _viewModel._articlesData.Rate = 0m;
                            _viewModel._articlesData.Article = null;
                            _viewModel._articlesData.Article = new ItemMstData();
                            _viewModel._articlesData.Product = new ItemMstData();
                            txtBarcode.Text = string.Empty;
                            txtBarcode.Focus();
                            txtBarcode.SelectAll();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Barcode Invalid/Sold.");
                        _viewModel._articlesData.Rate = 0m;
                        _viewModel._articlesData.Article = null;
                        _viewModel._articlesData.Article = new ItemMstData();
                        _viewModel._articlesData.Product = new ItemMstData();
                        txtBarcode.Text = string.Empty;
                        txtBarcode.Focus();
                        txtBarcode.SelectAll();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Branch && Barcode is Required.");
                    // Focus goes to the barcode box when a branch with a positive id is already
                    // chosen, and to the branch combo otherwise.
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
                        txtBarcode.Focus();
                    else
                        comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Loads a product image for the barcode only when EnableBarcodeImage is set. The first
        /// column of each returned row is read as bytes that hold Base64 text in UTF-16.
        /// </summary>
        private void GetImageofTheEnteredBarcode(string barcode)
        {
            if (LoginUserOptions.EnableBarcodeImage)
            {
                XElement inDataXEle = new XElement("Image"
                    , new XElement("ImageData"
                        , new XAttribute("Barcode", barcode)));

                DataTable dt = dch.GetDataTableForWithoutXMLQueries(SPName.SelectSPDataByQueryUserName.ToString(), inDataXEle, TransType.BarcodeGenerationList.ToString());
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        var img = dr[0] as byte[];
                        if (img != null)
                        {
                            // The bytes are decoded to a UTF-16 string and then Base64-decoded
                            // into the image bytes. Text that is not valid Base64 makes
                            // FromBase64String throw a FormatException.
                            var image = System.Convert.FromBase64String(System.Text.Encoding.Unicode.GetString(img));
                            if (image != null && image.Count() > 0)
                            {
                                // When several rows carry an image, each overwrites the previous
                                // one, so the last non-empty image is kept.
                                _viewModel._articlesData.Image = image;
                            }
                        }
                    }
                }
            }
            else
            {
                _viewModel._articlesData.ImagePath = null;
            }
        }

        /// <summary>
        /// Sends the barcode and bin id as attributes of an Options element and returns the parsed
        /// XML reply, or null when the reply is null or empty. The reply's child elements are read
        /// for a PurchaseRate attribute by the key handler.
        /// </summary>
        private XElement GettingPurchaseRateOfTheSelectedProduct(string barcodeString, long BinId)
        {
            XElement retailDataXEle = null;
            XElement inDataXEle = new XElement("ReportData"
                , new XElement("Options"
                , new XAttribute("BarcodeString", barcodeString)
                , new XAttribute("BinId", BinId)));

            string result = dch.GetResultFromDataBase(SPName.SelectSPDataByConfigDefId.ToString(), inDataXEle, TransType.BarcodesPurchaseRateStktran.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                retailDataXEle = XElement.Parse(result);
            }
            return retailDataXEle;
        }

        /// <summary>
        /// Merges a repeated scan into the existing body row or rows with the same barcode instead
        /// of adding a new row. It does nothing when no body row matches the staging barcode.
        /// </summary>
        public void UpdateBodywhileSameBarcodeAdded()
        {
            decimal Qty = 0.0m;
            // The match uses the staging row's barcode, while the bin lookup below uses the text
            // box. Both are expected to hold the same scanned value at this point.
            List<RetailSalesInvoicesBodyData> gridbodyData = _viewModel._bodyDataSource.Where(x => x.Barcode.Equals(_viewModel._articlesData.Barcode)).ToList();
            if (gridbodyData != null && gridbodyData.Count > 0)
            {
                XElement resultXEle = GettingValuesOfTheEnteredBarcode(txtBarcode.Text, _viewModel._headerData.StorageBin.Id);
                if (resultXEle != null)
                {
                    foreach (XElement dataXEle in resultXEle.Elements())
                    {
                        // Qty keeps the stock quantity of the last returned element. It is the
                        // ceiling used below when negative stock is not allowed. A missing Qty
                        // attribute throws here.
                        Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                        FillingValuesOfTheEnteredBarcode(dataXEle);
                    }
                }

                foreach (RetailSalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
                {
                    if (bodyData.Barcode.Equals(_viewModel._articlesData.Barcode))
                    {
                        if (LoginUserOptions.AllowNegativeStockBarcodes)
                        {
                            bodyData.Qty += _viewModel._articlesData.Qty;
                        }
                        else
                        {
                            // Quantity grows only while the row is below available stock. For
                            // example, with a stock Qty of 3, a row at 2 goes to 3 on the next
                            // scan, and a row at 3 gets the "Qty Exceeded" warning and stays at 3.
                            if (bodyData.Qty < Qty)
                            {
                                bodyData.Qty += _viewModel._articlesData.Qty;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Qty Exceeded.");
                            }
                        }
                    }
                }

                // The staging row is reset to quantity 1 with empty barcode and zero prices, ready
                // for the next scan.
                _viewModel._articlesData.Qty = 1;
                _viewModel._articlesData.Barcode = string.Empty;
                _viewModel._articlesData.Rate = 0m;
                _viewModel._articlesData.MRP = 0m;
                _viewModel._articlesData.DiscRate = 0m;
                _viewModel._articlesData.VATRate = 0m;
                txtBarcode.Focus();
                txtCash.SelectAll();
                // The article selection is cleared only when no product configuration value with a
                // positive id is set. Otherwise the current article stays selected for the next
                // entry.
                if (productConfigDefValue != null && productConfigDefValue.BaseData.Id > 0)
                {
                }
                else
                {
                    comboArticle.SelectedIndex = -1;
                    _viewModel._articlesData.Article = new ItemMstData();
                }
            }
        }

        /// <summary>
        /// Returns false as soon as any body row has exactly this barcode, compared
        /// case-sensitively with Equals. It returns true for a null or empty body list and when no
        /// row matches, so a true result means the barcode is not yet in the body.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                foreach (var bodyItem in _viewModel._bodyDataSource)
                {
                    if (bodyItem.Barcode.Equals(barCode))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Bin-scoped lookup that sends the barcode and bin id to the stock-transaction query.
        /// </summary>
        private XElement GettingValuesOfTheEnteredBarcode(string barcodeString, long BinId)
        {
            XElement retailDataXEle = null;
            XElement inDataXEle = new XElement("ReportData"
                , new XElement("Options"
                , new XAttribute("BarcodeString", barcodeString)
                , new XAttribute("BinId", BinId)));

            string result = dch.GetResultFromDataBase(SPName.SelectSPDataByConfigDefId.ToString(), inDataXEle, TransType.BarcodesSummaryStocktran.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                retailDataXEle = XElement.Parse(result);
            }
            else if (LoginUserOptions.AllowNegativeStockBarcodes)
            {
                result = dch.GetResultFromDataBase(SPName.SelectSPSelectSingleElementsMst.ToString(), inDataXEle, TransType.BarcodesSummaryStkItems.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    retailDataXEle = XElement.Parse(result);
                }
            }
            return retailDataXEle;
        }

        /// <summary>
        /// Lookup across all bins, used as the first existence check in the key handler. Its
        /// fallback follows the same rule as the bin-scoped version, and it sends only the barcode.
        /// </summary>
        private XElement GettingValuesOfTheEnteredBarcode(string barcodeString)
        {
            XElement retailDataXEle = null;
            XElement inDataXEle = new XElement("ReportData"
                , new XElement("Options"
                , new XAttribute("BarcodeString", barcodeString)));

            string result = dch.GetResultFromDataBase(SPName.SelectSPDataByConfigDefId.ToString(), inDataXEle, TransType.BarcodesSummaryStocktranTotal.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                retailDataXEle = XElement.Parse(result);
            }
            else if (LoginUserOptions.AllowNegativeStockBarcodes)
            {
                result = dch.GetResultFromDataBase(SPName.SelectSPSelectSingleElementsMst.ToString(), inDataXEle, TransType.BarcodesSummaryStkItems.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    retailDataXEle = XElement.Parse(result);
                }
            }
            return retailDataXEle;
        }

        /// <summary>
        /// Copies one result element into the staging row. Optional attributes are guarded. StyleNo
        /// and AddlCommissionRate are always read, so an element without them throws. DiscRate is
        /// also required unless discount structures are enabled, and for non-wholesale bills so is
        /// Rate.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            if (dataXEle.Attribute("ProductId") != null)
                _viewModel._articlesData.Product = lh.GetItemMstDataByGivenList(dataXEle.Attribute("ProductId").Value, _viewModel.ProductList);
            if (dataXEle.Attribute("ColorId") != null)
                _viewModel._articlesData.Color = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ColorId").Value, _viewModel.ColorList);
            if (dataXEle.Attribute("SizeId") != null)
                _viewModel._articlesData.Size = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("SizeId").Value, _viewModel.SizeList);
            if (dataXEle.Attribute("Qty") != null)
                _viewModel._articlesData.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);

            // Each scan is staged as a quantity of one. Repeated scans raise the quantity through
            // UpdateBodywhileSameBarcodeAdded rather than here.
            _viewModel._articlesData.Qty = 1;
            // Wholesale bills take the purchase rate from the merged PurchaseRate attribute and
            // keep the previous value when it is absent. Other bills always take it from the Rate
            // attribute.
            if (_viewModel._summaryData.WholeSaleBill == 1)
            {
                if (dataXEle.Attribute("PurchaseRate") != null)
                    _viewModel._articlesData.PurchaseRate = Convert.ToDecimal(dataXEle.Attribute("PurchaseRate").Value);
            }
            else
            {
                _viewModel._articlesData.PurchaseRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
            }
            // The selling rate falls back to the purchase rate when no SalesRate is present. For
            // example, with Rate="120" on a retail bill and no SalesRate, both PurchaseRate and
            // Rate become 120.
            if (dataXEle.Attribute("SalesRate") != null)
            {
                _viewModel._articlesData.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
            }
            else
            {
                _viewModel._articlesData.Rate = _viewModel._articlesData.PurchaseRate;
            }
            if (dataXEle.Attribute("BrandId") != null)
                _viewModel._articlesData.ProductBrand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);
            if (dataXEle.Attribute("CategoryId") != null)
                _viewModel._articlesData.ProductCategory = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);
            if (dataXEle.Attribute("SubCategoryId") != null)
                _viewModel._articlesData.ProductSubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);
            if (dataXEle.Attribute("TypeId") != null)
                _viewModel._articlesData.ProductType = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
            if (dataXEle.Attribute("SubTypeId") != null)
                _viewModel._articlesData.ProductSubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
            if (dataXEle.Attribute("StyleId") != null)
                _viewModel._articlesData.ProductStyle = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
            if (dataXEle.Attribute("VariantId") != null)
                _viewModel._articlesData.ProductVariant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);
            _viewModel._articlesData.StyleNo = dataXEle.Attribute("StyleNo").Value;
            if (dataXEle.Attribute("PartNo2") != null)
                _viewModel._articlesData.PartNo2 = dataXEle.Attribute("PartNo2").Value;
            if (dataXEle.Attribute("MRP") != null)
                _viewModel._articlesData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
            // When discount structures are enabled, DiscRate is not overwritten here, so its value
            // is left to whatever sets it under that option.
            if (!LoginUserOptions.EnableDiscStructures)
                _viewModel._articlesData.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
            _viewModel._articlesData.AddlCommissionRate = Convert.ToDecimal(dataXEle.Attribute("AddlCommissionRate").Value);
        }

        /// <summary>
        /// Initial focus goes to the first visible entry point, in the order executive, barcode,
        /// article.
        /// </summary>
        private void RetailSalesInvoicesUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (spExecutive.Visibility == Visibility.Visible)
            {
                comboExecutive.Focus();
            }
            else if (spBarcode.Visibility == Visibility.Visible)
            {
                txtBarcode.Focus();
            }
            else
            {
                comboArticle.Focus();
            }

        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC();
            CustomWindow _cwin = new CustomWindow(cdUC, "Ok", "Close", "Charges Deductions");
            _cwin.Width = 900;
            _cwin.Height = 400;
            // Existing charges are handed to the dialog only when there are some. Otherwise the
            // dialog starts with its own data source.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cdUC.dgBody.ItemsSource = cdUC._chargesDeductionDataSource;
            }

            _cwin.ShowDialog();
            // The dialog's list replaces the view model's only when OK was clicked and its
            // validation passes. Totals are recalculated on every OK, even when validation fails.
            if (_cwin.OKClicked)
            {
                if (cdUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = cdUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargesDeductionsData();
            }
        }

        private void btnCreditVouchers_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is opened with the current pending id, voucher number and amount, so an
            // existing voucher can be edited. Here the dialog window is owned by the control
            // rather than created in this handler.
            RetailCreditVouchersUC cvUC = new RetailCreditVouchersUC(Convert.ToInt32(MenuItemId.ReceivablesOutStanding), _viewModel._summaryData.PendingId.ToString(), _viewModel._summaryData.CreditVoucherNo, _viewModel._summaryData.CreditVoucherAmount, editMode);
            cvUC.txtCreditVoucher.Focus();
            cvUC._cwin.ShowDialog();
            if (cvUC._cwin.OKClicked)
            {
                // A positive voucher amount copies pending id, number and amount back. Zero or
                // less clears all three, which removes the voucher from the bill.
                if (cvUC._headerData.CreditVoucherAmount > 0)
                {
                    _viewModel._summaryData.PendingId = cvUC._headerData.PendingId;
                    _viewModel._summaryData.CreditVoucherNo = cvUC._headerData.CreditVoucher;
                    _viewModel._summaryData.CreditVoucherAmount = cvUC._headerData.CreditVoucherAmount;
                }
                else
                {
                    _viewModel._summaryData.PendingId = 0;
                    _viewModel._summaryData.CreditVoucherNo = string.Empty;
                    _viewModel._summaryData.CreditVoucherAmount = 0m;
                }
            }
        }

        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            // The exchange dialog receives the current exchange rows, bill date, inclusive flag
            // and bin id. StorageBin must already be set, because its Id is read directly.
            RetailExchangeUC eUC = new RetailExchangeUC(_viewModel._exchangebodyDataSource, _viewModel._headerData.Date
                , _viewModel._summaryData.Inclusive, _viewModel._headerData.StorageBin.Id, editMode);
            eUC.txtBarcode.Focus();
            eUC._cwin.ShowDialog();
            if (eUC._cwin.OKClicked)
            {
                _viewModel._exchangebodyDataSource = eUC._bodyDataSource;
                _viewModel._headerData.MrVNo = eUC._mrVNoId;
                // Rows edited in the dialog are appended to beforeEditingExchangeList, so repeated
                // edits keep adding to that list.
                if (eUC._editedExchangeList != null && eUC._editedExchangeList.Count > 0)
                {
                    _viewModel.beforeEditingExchangeList.AddRange(eUC._editedExchangeList);
                }
                _viewModel.UpdateExchangeSummaryData();
            }
        }

        private void btnLR_Click(object sender, RoutedEventArgs e)
        {
            // Redemption needs available points above zero and at least the configured minimum.
            // For example, with a minimum of 50 and 40 available, the minimum message shows 50 and
            // no dialog opens.
            if (_viewModel._summaryData.AvailableLoyalityPoints > 0)
            {
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                {
                    LoyalityPointsUC loyalityPointsUC = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._summaryData.AvailableLoyalityPoints, 1, true);
                    CustomWindow _cwin = new CustomWindow(loyalityPointsUC, "OK", "Cancel", "Loyality Redumption");
                    _cwin.Width = 200;
                    _cwin.Height = 300;
                    _cwin.ShowDialog();
                    if (_cwin.OKClicked)
                    {
                        // The accepted redemption is applied only when its value does not exceed
                        // the bill value and its points do not exceed the available points.
                        // Otherwise a warning is shown and the summary keeps its previous
                        // redemption.
                        if (loyalityPointsUC._pointsRedemptionData.TotalValue <= _viewModel._summaryData.BillValue)
                        {
                            if (loyalityPointsUC._pointsRedemptionData.RedimPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                            {
                                _viewModel._summaryData.RedimLoyalityPoints = loyalityPointsUC._pointsRedemptionData.RedimPoints;
                                _viewModel._summaryData.RedimValue = loyalityPointsUC._pointsRedemptionData.TotalValue;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Redim Value Should Not Be Greater Than Or Equal To BillValue. Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Available Loyality Points Are Less Than The Redemption Eligibilty Points(" + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2).ToString() + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "No Available Loyality Points To Redim");
            }
        }

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            // Opens the loyalty card issue window with the party list and 0 as its second
            // argument. The result is not read back into this screen.
            LoyalityCardIssuesUC lciUC = new LoyalityCardIssuesUC(_viewModel.PartyList, 0);
            lciUC.lciwin.ShowDialog();
        }

        private void btnLSD_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnBH_Click(object sender, RoutedEventArgs e)
        {
            // The barcode history report gets a new, empty menu item object rather than one from
            // the session menu list.
            FusilMenuItemData baseMenuData = new FusilMenuItemData();
            AccountingBarcodeHistoryReportUC brUC = new AccountingBarcodeHistoryReportUC(baseMenuData);
            CustomWindow cwin = new CustomWindow(brUC, "OK", "Cancel", "Barcode History");
            cwin.Width = 1000;
            cwin.Height = 630;
            // Show opens the report modelessly, so the invoice stays usable while it is open.
            cwin.Show();
        }

        private void btnSS_Click(object sender, RoutedEventArgs e)
        {
            // The stock search opens only if the session menu list holds an item with the
            // stock-search menu id. Otherwise the click does nothing.
            List<FusilMenuItemData> displayData = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.AccountingStockSearch))).ToList();
            if (displayData != null && displayData.Count > 0)
            {
                AccountingStockSearchReportUC aSUC = new AccountingStockSearchReportUC(displayData[0]);
                CustomWindow cwin = new CustomWindow(aSUC, "OK", "Cancel", "Stock Search");
                cwin.Width = 1000;
                cwin.Height = 630;
                cwin.Show();
            }
        }

        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            // Card takes whatever the redemption, credit voucher and exchange leave unpaid. For
            // example, a bill of 1000 with 100 redeemed, a 200 voucher and a 50 exchange gives
            // Card 650 and Cash 0. If those three add up to more than the bill, neither field
            // changes.
            if ((_viewModel._summaryData.RedimValue + _viewModel._summaryData.CreditVoucherAmount + _viewModel._summaryData.ExchangeAmount) <= _viewModel._summaryData.BillValue)
            {
                _viewModel._summaryData.Card = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount;
                _viewModel._summaryData.Cash = 0;
            }
        }

        private void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            if ((_viewModel._summaryData.RedimValue + _viewModel._summaryData.CreditVoucherAmount + _viewModel._summaryData.ExchangeAmount) <= _viewModel._summaryData.BillValue)
            {
                // The mirror of the checked handler: the same remainder goes to Cash and Card is
                // zeroed, under the same condition.
                _viewModel._summaryData.Cash = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount;
                _viewModel._summaryData.Card = 0;
            }
        }

        private void chbxCreditBill_Checked(object sender, RoutedEventArgs e)
        {
            // A credit bill disables the cash and card panels, and unchecking re-enables them. The
            // amounts already in them are left unchanged.
            spCash.IsEnabled = false;
            spCard.IsEnabled = false;
        }

        private void chbxCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
            spCash.IsEnabled = true;
            spCard.IsEnabled = true;
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            // For wholesale bills, each row's rate is raised by the header margin percentage
            // before discounts are applied.
            if (_viewModel._summaryData.WholeSaleBill == 1)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var body in _viewModel._bodyDataSource)
                    {
                        if (body.Product.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.NoSerial))
                            || body.Product.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.ServiceBarcode))
                            || body.Product.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.CombiBarcode)))
                        {
                            // Non-serial, service and combi barcode products are priced from the
                            // purchase rate and rounded to a whole number with Math.Round's
                            // default banker's rounding. For example, a purchase rate of 105 with
                            // a 10 percent margin gives 115.5, which rounds to 116.
                            body.Rate = Math.Round(body.PurchaseRate + body.PurchaseRate * _viewModel._headerData.MarginPercentage / 100.0m);
                        }
                        else
                        {
                            // Other products build on their current rate without rounding, so each
                            // click compounds. For example, a rate of 200 with a 12.5 percent
                            // margin becomes 225, and a second click makes it 253.125.
                            body.Rate = body.Rate + body.Rate * _viewModel._headerData.MarginPercentage / 100.0m;
                        }
                    }
                }
            }

            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (var body in _viewModel._bodyDataSource)
                {
                    // For every bill type, each body row's discount rate is overwritten with the
                    // header discount percentage.
                    body.DiscRate = _viewModel._headerData.DiscPercentage;
                }
            }
        }

        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Loyalty information for the card is fetched only when loyalty points are enabled for
            // the logged-in user.
            if (LoginUserOptions.EnableLoyalityPoints)
                GetCustomerLoyalityPointsInfo();
        }
    }
}
