/*
 * Handles barcode scanning on a POS returns screen. Pressing Return or Tab in the barcode box
 * checks that a branch and a storage bin are set, builds an XML request, and picks a stored
 * procedure and transaction type from the exchange-day setting and the login options. When the
 * lookup returns several sold rows, the user picks from a dialog; a single row is taken directly.
 * FillingValuesOfTheSelectedBarcode then either adds one unit to a matching body line or builds a
 * new line, and then asks the view model to recompute summaries and the bill discount. The
 * header's MrVNo, set when a new line is built, limits later scans to that same voucher. The file
 * also covers no-sale barcodes, a repost prompt and the loyalty-account combo handlers.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for AccountingPOSReturnsUC.xaml
    /// </summary>
    public partial class AccountingPOSReturnsUC : UserControl, ITransaction
    {

        #region Delegates
        /// <summary>
        /// Clicking a row-number cell switches the grid to full-row selection and selects that
        /// row's item; the `as` cast yields null when the item is not an AccountingPOSBodyData,
        /// which clears the selection.
        /// </summary>
        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The selection unit is set before the selected item, so a whole row is selected
            // rather than a single cell.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as PrivoLia.AccountingPOSBodyData;
        }
        #endregion

        #region Common Methods

        /// <summary>
        /// Acts only on Return or Tab; every other key passes through untouched.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                // A barcode, plus a branch and a storage bin with positive ids, are all required;
                // otherwise the message below is shown and no lookup runs.
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The request root is ReportData, with an Options child that carries the
                    // barcode, the bin id and both menu item ids as integers.
                    XElement xInitData = new XElement("ReportData", new XElement("Options", new XAttribute("BarcodeString", txtBarcode.Text), new XAttribute("BinId", _viewModel._headerData.StorageBin.Id), new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POS)), new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.POSReturn))));
                    string sResult = string.Empty;

                    // The exchange-day count is read from the database again on every scan.
                    int iExchangeDays = GetExchangeDays();

                    // Date and ExchangeDays are added to the ReportData root, not to Options, and
                    // only when the exchange window is positive.
                    if (iExchangeDays > 0)
                    {
                        xInitData.Add(new XAttribute("Date", _viewModel._headerData.DateAsString),
                                                      new XAttribute("ExchangeDays", iExchangeDays));

                        // Option precedence is AllowBarcodesInAccountingSales first, then
                        // EnableSM, then the default query; the non-exchange branch below keeps
                        // the same order.
                        if (LoginUserOptions.AllowBarcodesInAccountingSales)
                            sResult = dch.GetResultFromDataBase(SPName.Reports.ToString(), xInitData, TransType.AccountingPOS.ToString());
                        else if (LoginUserOptions.EnableSM)
                            sResult = dch.GetResultFromDataBase(SPName.AccountingReports.ToString(), xInitData, TransType.LandevelSMExchangeDetail.ToString());
                        else
                            sResult = dch.GetResultFromDataBase(SPName.AccountingReports.ToString(), xInitData, TransType.ExchangeDetail.ToString());

                    }
                    else
                    {
                        // Without an exchange window, the lookup uses the sales-return queries and
                        // sends no Date attribute.
                        if (LoginUserOptions.AllowBarcodesInAccountingSales)
                            sResult = dch.GetResultFromDataBase(SPName.Reports.ToString(), xInitData, TransType.AccountingRetSales.ToString());
                        else if (LoginUserOptions.EnableSM)
                            sResult = dch.GetResultFromDataBase(SPName.BarcodeReports.ToString(), xInitData, TransType.Sales.ToString());
                        else
                            sResult = dch.GetResultFromDataBase(SPName.PointOfSale.ToString(), xInitData, TransType.Sales.ToString());
                    }

                    // An empty result is taken to mean the barcode is unknown, or has already been
                    // returned or exchanged.
                    if (!string.IsNullOrEmpty(sResult))
                    {
                        XElement xHeaderBody = XElement.Parse(sResult);

                        // A result with no child elements adds nothing, but still clears the
                        // barcode box below.
                        if (xHeaderBody != null && xHeaderBody.HasElements)
                        {
                            //All Headers & Body Data in this xHeaderBody 
                            //Body Data is collected element in the Headers Data

                            //Show Popup Window

                            BarcodeWindowUC barcodeUC = new BarcodeWindowUC(xHeaderBody, _fmData.MenuItemId);
                            // More than one sold row opens the selection dialog; only the first
                            // row the user marks is added.
                            if (barcodeUC._bodyDataSource != null && barcodeUC._bodyDataSource.Count > 1)
                            {
                                barcodeUC._cwin.ShowDialog();

                                if (barcodeUC._cwin.OKClicked)
                                {
                                    // Rows whose Select value is 1 are the ones marked in the
                                    // dialog.
                                    List<PrivoLia.AccountingExchangeData> lstData = barcodeUC._bodyDataSource.Where(x => x.Select.Equals(1)).ToList();

                                    if (lstData != null && lstData.Count > 0)
                                    {

                                        // Once the body has lines, a scan is accepted only if
                                        // MrVNo is set, is not "0" and equals the row's TransId;
                                        // for example, MrVNo "1052" accepts TransId 1052 and
                                        // rejects 1060.
                                        if (_viewModel._bodyDataSource.Count > 0)
                                        {
                                            if (!string.IsNullOrEmpty(_viewModel._headerData.MrVNo) && _viewModel._headerData.MrVNo != "0" && _viewModel._headerData.MrVNo == lstData[0].TransId.ToString())
                                            {
                                                FillingValuesOfTheSelectedBarcode(lstData[0]);
                                            }
                                            else
                                            {
                                                //When Multiple Bills voucher is selected & return is done, Below warning is given 
                                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.TXT, "Barcodes of same voucher only be returned at a time.");
                                                // After the warning, focus goes back to the barcode
                                                // box if a branch is set, otherwise to the branch
                                                // combo.
                                                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                                    txtBarcode.Focus();
                                                else
                                                    comboBranch.Focus();
                                            }
                                        }
                                        else
                                            FillingValuesOfTheSelectedBarcode(lstData[0]);

                                    }

                                }
                            }
                            else
                            {
                                // Exactly one row skips the dialog but applies the same voucher
                                // check; a null or empty list adds nothing.
                                if (barcodeUC._bodyDataSource != null && barcodeUC._bodyDataSource.Count == 1)
                                {
                                    if (_viewModel._bodyDataSource.Count > 0)
                                    {
                                        if (!string.IsNullOrEmpty(_viewModel._headerData.MrVNo) && _viewModel._headerData.MrVNo != "0" && _viewModel._headerData.MrVNo == barcodeUC._bodyDataSource[0].TransId.ToString())
                                        {
                                            FillingValuesOfTheSelectedBarcode(barcodeUC._bodyDataSource[0]);
                                        }
                                        else
                                        {
                                            //When Multiple Bills voucher is selected & return is done, Below warning is given 
                                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.TXT, "Barcodes of same voucher only be returned at a time.");
                                            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                                txtBarcode.Focus();
                                            else
                                                comboBranch.Focus();
                                        }
                                    }
                                    else
                                        FillingValuesOfTheSelectedBarcode(barcodeUC._bodyDataSource[0]);
                                }
                            }

                        }

                        // This runs after every parsed result, including the warning branches, so
                        // focus ends on an emptied, selected barcode box ready for the next scan.
                        txtBarcode.Text = string.Empty;
                        txtBarcode.Focus();
                        txtBarcode.SelectAll();

                    }
                    else
                    {
                        // Reached only when the lookup returned an empty string.
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.TXT, "Barcode invalid or already returned or exchanged.");
                        if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                            txtBarcode.Focus();
                        else
                            comboBranch.Focus();
                    }
                }
                else
                {
                    // Covers a missing barcode, branch or storage bin.
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.TXT, "StorageBin && Barcode is Required.");
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtBarcode.Focus();
                    else
                        comboBranch.Focus();
                }

            }
        }

        /// <summary>
        /// Merges one sold row into the return body: a line with matching keys gets one more unit,
        /// otherwise a new line is built from the row.
        /// </summary>
        private void FillingValuesOfTheSelectedBarcode(PrivoLia.AccountingExchangeData accountingExchangeData)
        {
            List<PrivoLia.AccountingPOSBodyData> lstResults = new List<PrivoLia.AccountingPOSBodyData>();
            // With SM, garments or footwear enabled, the match also compares MRP, purchase and
            // sales rates, the expiry date (date part only), and the margin and sale-discount
            // percentages.
            if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                // Barcode and StyleNo are compared case-insensitively through ToLower; every other
                // key must be equal.
                lstResults = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(accountingExchangeData.Product.Id) && 
                                                        x.Unit.Id.Equals(accountingExchangeData.Unit.Id) && x.Barcode.ToLower().Equals(accountingExchangeData.Barcode.ToLower()) && 
                                                        x.Color.Id.Equals(accountingExchangeData.Color.Id) && x.Size.Id.Equals(accountingExchangeData.Size.Id) && 
                                                        x.Rate.Equals(accountingExchangeData.Rate) && x.MRP.Equals(accountingExchangeData.MRP) && x.PRate.Equals(accountingExchangeData.PRate) &&
                                                        x.SalesRate.Equals(accountingExchangeData.SRate) && x.ExpiryDate.Date.Equals(accountingExchangeData.ExpiryDate.Date) && 
                                                        x.MarginPercentage.Equals(accountingExchangeData.MarginPercentage) && x.SaleDiscPercentage.Equals(accountingExchangeData.SaleDiscPercentage) && 
                                                        x.Rack.Id.Equals(accountingExchangeData.Rack.Id) && x.StyleNo.ToLower().Equals(accountingExchangeData.StyleNo.ToLower()) && 
                                                        x.UPLUG.Equals(accountingExchangeData.UPLUG)).ToList();
            }
            else
            {
                // Otherwise the match uses product, unit, barcode, colour, size, rate, rack, style
                // number and UPLUG only.
                lstResults = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(accountingExchangeData.Product.Id) &&
                                                      x.Unit.Id.Equals(accountingExchangeData.Unit.Id) && x.Barcode.ToLower().Equals(accountingExchangeData.Barcode.ToLower()) &&
                                                      x.Color.Id.Equals(accountingExchangeData.Color.Id) && x.Size.Id.Equals(accountingExchangeData.Size.Id) &&
                                                      x.Rate.Equals(accountingExchangeData.Rate) && x.Rack.Id.Equals(accountingExchangeData.Rack.Id) && 
                                                      x.StyleNo.ToLower().Equals(accountingExchangeData.StyleNo.ToLower()) && 
                                                      x.UPLUG.Equals(accountingExchangeData.UPLUG)).ToList();
            }

            // No matching line means a new body line is built.
            if (lstResults != null && lstResults.Count == 0)
            {
                // The product is reloaded from master data by id, and the line's Description is
                // taken from that loaded product.
                PrivoLia.CommonMstData Product = new ListHelper().GetMasterDataFromDataBaseUsingMstId(accountingExchangeData.Product.Id.ToString());

                PrivoLia.AccountingPOSBodyData accountingPOSBodyData = new PrivoLia.AccountingPOSBodyData(_viewModel);

                // Setting MrVNo here ties the body to this voucher for the check on later scans.
                _viewModel._headerData.MrVNo = accountingExchangeData.TransId.ToString();

                accountingPOSBodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(accountingExchangeData.CurrencyId.ToString());
                accountingPOSBodyData.ExchangeRate = accountingExchangeData.ExchangeRate;
                accountingPOSBodyData.Product = Product;
                accountingPOSBodyData.Description = accountingPOSBodyData.Product.Description;
                accountingPOSBodyData.Executive = new ListHelper().GetCommonMstData(accountingExchangeData.Executive.Id);
                accountingPOSBodyData.Color = new ListHelper().GetCommonMstData(accountingExchangeData.Color.Id);
                accountingPOSBodyData.Size = new ListHelper().GetCommonMstData(accountingExchangeData.Size.Id);

                // InvQty is the quantity issued on the sale, and ReturnQty is the quantity already
                // returned against it.
                accountingPOSBodyData.InvQty = accountingExchangeData.IssuedQty;
                accountingPOSBodyData.ReturnQty = accountingExchangeData.ReturnedQty;

                // The new line starts at 1 if any quantity is still open and at 0 otherwise; for
                // example, InvQty 3 and ReturnQty 3 give Qty 0, yet the line is still added.
                if(accountingPOSBodyData.InvQty > accountingPOSBodyData.ReturnQty)
                    accountingPOSBodyData.Qty = decimal.One;
                else
                    accountingPOSBodyData.Qty = decimal.Zero;

                accountingPOSBodyData.CF = accountingExchangeData.CF;
                accountingPOSBodyData.AgainstRNo = accountingExchangeData.RNo;
                accountingPOSBodyData.Rate = accountingExchangeData.Rate;
                accountingPOSBodyData.MRP = accountingExchangeData.MRP;

                // When there is no discount rate but the sale carried a discount amount, that
                // amount is spread over the open quantity; for example, Disc 30, InvQty 5 and
                // ReturnQty 2 give DiscPerQty 10 and Disc 1 × 10 = 10. The InvQty > ReturnQty test
                // keeps the divisor above zero.
                accountingPOSBodyData.DiscRate = accountingExchangeData.DiscRate;
                if (accountingPOSBodyData.DiscRate == decimal.Zero && accountingPOSBodyData.InvQty > accountingPOSBodyData.ReturnQty && accountingExchangeData.Disc > decimal.Zero)
                {
                    accountingPOSBodyData.DiscPerQty = accountingExchangeData.Disc / (accountingPOSBodyData.InvQty - accountingPOSBodyData.ReturnQty);
                    accountingPOSBodyData.Disc = accountingPOSBodyData.Qty * accountingPOSBodyData.DiscPerQty;
                }

                accountingPOSBodyData.STRate = accountingExchangeData.STRate;
                accountingPOSBodyData.VATRate = accountingExchangeData.VATRate;
                accountingPOSBodyData.CSTRate = accountingExchangeData.CSTRate;
                accountingPOSBodyData.BillDiscAfterNetPerQty = accountingExchangeData.BillDiscAfterNetPerQty;
                accountingPOSBodyData.Barcode = accountingExchangeData.Barcode;
                accountingPOSBodyData.Brand = accountingExchangeData.Brand;
                accountingPOSBodyData.Category = accountingExchangeData.Category;
                accountingPOSBodyData.SubCategory = accountingExchangeData.SubCategory;
                accountingPOSBodyData.Type = accountingExchangeData.Type;
                accountingPOSBodyData.SubType = accountingExchangeData.SubType;
                accountingPOSBodyData.Style = accountingExchangeData.Style;
                accountingPOSBodyData.Variant = accountingExchangeData.Variant;
                accountingPOSBodyData.MarginPercentage = accountingExchangeData.MarginPercentage;
                accountingPOSBodyData.SaleDiscPercentage = accountingExchangeData.SaleDiscPercentage;
                // The sales account comes from the current header, not from the sold row.
                accountingPOSBodyData.SalesAccount = _viewModel._headerData.SalesAccount;

                accountingPOSBodyData.LineInfo = accountingExchangeData.Barcode;

                accountingPOSBodyData.PartNo2 = accountingExchangeData.PartNo2;
                accountingPOSBodyData.ConsignmentNo = accountingExchangeData.ConsignmentNo;
                accountingPOSBodyData.PRate = accountingExchangeData.PRate;
                accountingPOSBodyData.RatioWithVAT = accountingExchangeData.RatioWithVAT;
                accountingPOSBodyData.RatioWithoutVAT = accountingExchangeData.RatioWithoutVAT;
                accountingPOSBodyData.SalesRate = accountingExchangeData.SRate;
                accountingPOSBodyData.ExpiryDate = accountingExchangeData.ExpiryDate;
                accountingPOSBodyData.ExpiryDateString = accountingExchangeData.ExpiryDateAsddMMyyyy;
                accountingPOSBodyData.Rack = accountingExchangeData.Rack;
                accountingPOSBodyData.StyleNo = accountingExchangeData.StyleNo;
                accountingPOSBodyData.UPLUG = accountingExchangeData.UPLUG;

                // The return balance is looked up for this product in the header's storage bin.
                accountingPOSBodyData.ReturnBalance = accountingPOSBodyData.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, accountingPOSBodyData.Product);


                // The line is added only after all its fields are set.
                _viewModel._bodyDataSource.Add(accountingPOSBodyData);
            }
            else
            {
                // A scan that matches an existing line adds one unit to that line, up to the
                // quantity still open for return, instead of creating a second row.
                if (lstResults[0].InvQty - lstResults[0].ReturnQty > lstResults[0].Qty)
                    lstResults[0].Qty = lstResults[0].Qty + decimal.One;
                // A zero rate on the existing line is filled in from the scanned row.
                if (lstResults[0].Rate.Equals(decimal.Zero))
                    lstResults[0].Rate = accountingExchangeData.Rate;
                // A per-quantity discount is rescaled to the new quantity; for example, Qty 2 with
                // DiscPerQty 10 gives Disc 20.
                if (lstResults[0].DiscRate.Equals(decimal.Zero) && lstResults[0].Disc > decimal.Zero)
                    lstResults[0].Disc = lstResults[0].Qty * lstResults[0].DiscPerQty; 
            }

            // Both paths end here: summaries first, then the bill discount, then the
            // duplicate-product rule.
            _viewModel.UpdateSummaryData();
            _viewModel.UpdatePOSReturnsBillDisc();

            _viewModel.DoNotAllowDuplicateProductsInSales();

        }

        /// <summary>
        /// Converts the no-sale barcode text into barcode XML elements and adds the chosen one to
        /// the body.
        /// </summary>
        private void BarcodeAddingProcessForNoSaleProducts()
        {
            string sBarcodes = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(_viewModel._articlesData.NSBarcode, _viewModel._headerData.StorageBin, txtNSBarcode, comboBranch);
            List<XElement> lstBarcode = abh.GetXelementListByGivenString(sBarcodes);
            if (lstBarcode != null && lstBarcode.Count > 0)
            {
                // With AddProductsToBodyByScanInPurchase set, a single match is added directly;
                // several matches, or the option being off, go through the duplicate-barcode
                // popup.
                if (TalleTor.Constants.LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {
                    if (lstBarcode.Count == 1)
                    {
                        _viewModel.FillingNoSalesBarcodeDataToBodyInPOSReturns(lstBarcode[0]);
                    }
                    else
                    {
                        ZendaVan.Configuration.DuplicateBarcodePopUpUC dupBarcodePopUp = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(lstBarcode, _fmData.MenuItemId);
                        // OKClicked is read right after the popup is constructed, and only then is
                        // the popup's selected element added.
                        if (dupBarcodePopUp.cwin.OKClicked)
                        {
                            _viewModel.FillingNoSalesBarcodeDataToBodyInPOSReturns(dupBarcodePopUp.xEle);
                        }

                    }
                }
                else
                {
                    ZendaVan.Configuration.DuplicateBarcodePopUpUC dupBarcodePopUp = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(lstBarcode, _fmData.MenuItemId);
                    if (dupBarcodePopUp.cwin.OKClicked)
                    {
                        _viewModel.FillingNoSalesBarcodeDataToBodyInPOSReturns(dupBarcodePopUp.xEle);
                    }
                }
            }

            // The no-sale barcode is cleared whatever the outcome, and focus returns to the main
            // barcode box.
            _viewModel._articlesData.NSBarcode = string.Empty;
            txtBarcode.Focus();
        }

        /// <summary>
        /// Reads the exchange-day count from the database; an empty or non-numeric result gives 0,
        /// which selects the non-exchange lookups in txtBarcode_KeyDown.
        /// </summary>
        private int GetExchangeDays()
        {
            int iDays = 0;
            XElement xInitData = new XElement("Trans");
            string sResult = dch.GetResultFromDataBase(SPName.AccountingReports.ToString(), xInitData, TransType.SalesType.ToString());
            if (!string.IsNullOrEmpty(sResult))
            {
                int.TryParse(sResult, out iDays);
            }
            return iDays;
        }

        /// <summary>
        /// Returns true only when the user answers Yes.
        /// </summary>
        public bool Reposting()
        {
            if(msh.MessageBox(TalleTor.LandevelEnums.MessageType.TXT, "Do you want to Repost the Transaction","Yes","No"))
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// A combo with a non-null Tag searches accounting groups from the configured group list;
        /// otherwise it searches the view model's loyalty account list, filtered by the header
        /// branch.
        /// </summary>
        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().AccountsGroup, combo, e, TalleTor.LandevelEnums.MasterType.AccountingGroup, tch.PrepareConfiguredGroupList(combo));
                }

                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, TalleTor.LandevelEnums.MasterType.Account, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Uses the same Tag split as the text-input handler, so typing and navigation work over
        /// the same list.
        /// </summary>
        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, combo, e, TalleTor.LandevelEnums.MasterType.AccountingGroup, tch.PrepareConfiguredGroupList(combo));
                }
                else
                {
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, TalleTor.LandevelEnums.MasterType.Account, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Key-up is passed on without the Tag split; the sender cast yields null if the sender is
        /// not a ComboBox.
        /// </summary>
        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
