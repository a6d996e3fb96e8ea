/*
 * Turns a barcode typed or scanned into the barcode box into article-entry values for the
 * point-of-sale form, and keeps the payment split and bill discount in step with their check
 * boxes. Return or Tab in the barcode box sends the text, storage bin and branch to a helper, and
 * BarcodeScaning parses the returned string into XML elements. One match, or FIFO mode, uses the
 * first element; several matches open a popup to pick one. The chosen element fills
 * _viewModel._articlesData and is then either added to the body straight away or focus moves to
 * the first editable entry field. The IsDuplicateSMWindow flag is shared between the popup path
 * and the key handler, and blocks new scans while the SM duplicate popup is open.
 */
namespace RalbeFen
{
    using PrivoLia;
    using GarlaRex;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using ZendaVan;
    using ZendaVan.Configuration;
    using RalbeFen.Helpers;
    using Microsoft.CSharp.RuntimeBinder;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, IStyleConnector
    {
        #region Methods

        #region Barcode Related Events
        /// <summary>
        /// Handles the KeyDown event of the txtBarcode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // When isShiftKeyDown is set, a missing barcode or branch only moves focus and shows
            // no error message; the flag is cleared after this key whatever it was.
            if (isShiftKeyDown)
            {
                // Return or Tab submits the barcode; both are ignored while IsDuplicateSMWindow is
                // true, so a second scan cannot start while the SM duplicate popup is open.
                if ((e.Key ==Key.Return || e.Key ==Key.Tab) && !IsDuplicateSMWindow)
                {
                    //  Barcode Scanning Starts
                    if( !string.IsNullOrEmpty(txtBarcode.Text)  && _viewModel._headerData.Branch!=null && _viewModel._headerData.Branch.Id>0)
                    {
                        // The helper gets the barcode, storage bin, text box, branch combo and
                        // sbConfigList, and returns a string that BarcodeScaning turns into
                        // candidate elements.
                        string result = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._articlesData.Barcode,_viewModel._headerData.StorageBin, txtBarcode, comboBranch,sbConfigList);
                        BarcodeScaning(result);
                        // The "as" cast yields null when the current grid item is not an
                        // AccountingPOSBodyData row, and that null is passed on to the pole
                        // display call.
                        AccountingPOSBodyData abd = (dgBody.CurrentCell.Item as AccountingPOSBodyData);
                        POSPoleDisplayProcess(2, abd);
                    }
                    else
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtBarcode.Focus();
                    else                            
                        comboBranch.Focus();

                    // Barcode Scanning Ends
                }
                // Reset here so that only the key right after the shift press takes the quiet
                // path.
                isShiftKeyDown = false;
            }
            else
             if ((e.Key ==Key.Return || e.Key ==Key.Tab) && !IsDuplicateSMWindow)
            {
                // Barcode Scanning Starts
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    // This is the same scan sequence as the shifted path: look up, fill or add,
                    // then update the pole display with the current body row.
                    string result = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._articlesData.Barcode,_viewModel._headerData.StorageBin, txtBarcode,comboBranch,sbConfigList);
                    BarcodeScaning(result);
                    AccountingPOSBodyData abd = (dgBody.CurrentCell.Item as AccountingPOSBodyData);
                    POSPoleDisplayProcess(2, abd);
                }
                else
                {
                    // An empty barcode box or a branch with no positive Id gets an error, and
                    // focus goes to whichever of the two is missing, branch first.
                    msh.MessageBox(MessageType.Error, "Branch && Barcode is Required.");
                    if ( _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtBarcode.Focus();
                    else
                        comboBranch.Focus();
                }
                // Barcode Scanning Ends
            }
        }

        /// <summary>
        /// Barcodes the scaning.
        /// </summary>
        /// <param name="result">The result.</param>
        private void BarcodeScaning(string result)
        {
            // Every later step works on this parsed list; a null or empty list means the barcode
            // matched nothing.
            List<XElement> XElementListFromDB = abh.GetXelementListByGivenString(result);
            if (XElementListFromDB != null && XElementListFromDB.Count > 0)
            {
                // A single match is used directly; in FIFO mode the first of several matches is
                // taken without asking, so the order of the list decides which stock is sold.
                if ( XElementListFromDB.Count==1 || _viewModel._summaryData.FIFO)
                {
                    // AllowBarcodesInAccountingSales takes priority over AddProductsToBodyByScan
                    // and sends the element down the SM product path.
                    if (LoginUserOptions.AllowBarcodesInAccountingSales)
                    {
                        SMBarcodeProductsScanning(XElementListFromDB[0]);
                    }
                    else
                    { 
                    if( LoginUserOptions.AddProductsToBodyByScan)
                       {
                            // A fresh counter starting at zero is passed by reference on every
                            // scan.
                            int i = 0;                            
                            FillingValuesOfTheEnteredBarcodeByScan(XElementListFromDB[0],ref i, 0, false);
                    }
                    else
                    {
                        // Fills the entry fields without adding a body row, so the user can still
                        // edit quantity, rate or discounts before adding.
                        FillingValuesOfTheEnteredBarcode(XElementListFromDB[0], 0, false);
                        // Focus goes to the first field that is enabled and visible, in the order
                        // quantity, rate, discount rate, discount, then the Add button; quantity
                        // is considered only when EnableFocusOnQtyWhileBarcodeScanning is on.
                        if (LoginUserOptions.EnableFocusOnQtyWhileBarcodeScanning && txtQty.IsEnabled && spQty.Visibility ==Visibility.Visible)
                        {
                            txtQty.Focus();
                            // Selecting the text lets the next typed value replace the filled one
                            // instead of being appended to it.
                            this.txtQty.SelectAll();
                        }
                        else
                        if (txtRate.IsEnabled && spRate.Visibility ==Visibility.Visible)
                        {
                            txtRate.Focus();
                            this.txtRate.SelectAll();
                        }
                        else
                        if (txtDiscRate.IsEnabled && spDiscRate.Visibility ==Visibility.Visible)
                        {
                            txtDiscRate.Focus();
                            this.txtDiscRate.SelectAll();
                        }
                        else
                        if (txtDisc.IsEnabled && spDisc.Visibility ==Visibility.Visible)
                        {
                            txtDisc.Focus();
                            this.txtDisc.SelectAll();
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
                    if (LoginUserOptions.AllowBarcodesInAccountingSales)
                    {
                        // The flag stays set while the popup is built and its result is read,
                        // which makes txtBarcode_KeyDown ignore Return and Tab for that time.
                        IsDuplicateSMWindow = true;
                        // Create MSG PopUp
                        DuplicateSMBarcodePopUpUC dbpu = new DuplicateSMBarcodePopUpUC(XElementListFromDB, _fmData.MenuItemId);
                        // OKClicked is read straight after the popup is constructed; when it is
                        // false nothing is filled and the scan is dropped.
                        if (dbpu._cwin.OKClicked)
                        {
                            SMBarcodeProductsScanning(dbpu.xEle);
                        }
                        // Cleared whether or not OK was clicked, so scanning is possible again
                        // after the popup is cancelled.
                        IsDuplicateSMWindow = false;
                    }
                    else
                    {
                        // Create MSG PopUp
                        DuplicateBarcodePopUpUC dbpu = new DuplicateBarcodePopUpUC(XElementListFromDB, _fmData.MenuItemId);
                        // The non-SM popup exposes its window as cwin, while the SM popup uses
                        // _cwin; both hand back the chosen element in xEle.
                        if (dbpu.cwin.OKClicked)
                        {                            
                            if ( LoginUserOptions.AddProductsToBodyByScan) {
                                int i = 0;
                                FillingValuesOfTheEnteredBarcodeByScan(dbpu.xEle, ref i, 0, false);
                            } else {
                                // The fill-then-focus sequence is the same as for a single match,
                                // applied to the element picked in the popup.
                                FillingValuesOfTheEnteredBarcode(dbpu.xEle, 0, false);
                                if (LoginUserOptions.EnableFocusOnQtyWhileBarcodeScanning && txtQty.IsEnabled && spQty.Visibility ==Visibility.Visible)
                                {
                                    txtQty.Focus();
                                    this.txtQty.SelectAll();
                                }
                                else
                                if (txtRate.IsEnabled && spRate.Visibility ==Visibility.Visible)
                                {
                                    txtRate.Focus();
                                    this.txtRate.SelectAll();
                                }
                                else
                                if (txtDiscRate.IsEnabled && spDiscRate.Visibility ==Visibility.Visible)
                                {
                                    txtDiscRate.Focus();
                                    this.txtDiscRate.SelectAll();
                                }
                                else
                                if (txtDisc.IsEnabled && spDisc.Visibility ==Visibility.Visible)
                                {
                                    txtDisc.Focus();
                                    this.txtDisc.SelectAll();
                                }
                                else
                                {
                                    btnAdd.Focus();
                                }
                            }
                        }
                    }
                }                
                // Runs after every path that had at least one match, including a cancelled popup,
                // so the duplicate-product rule is applied after each successful lookup.
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
            else
            {                
                // With no match the product is set to null and then to a new empty record, the
                // barcode box is cleared and refocused, and the user can rescan at once.
                this._viewModel._articlesData.Product = null;
                this._viewModel._articlesData.Product = new CommonMstData();
                txtBarcode.Text = string.Empty;
                txtBarcode.Focus();
                txtBarcode.SelectAll();
            }
        }

        /// <summary>
        /// Fills the values of the scanned barcode for SM products and moves the focus.
        /// </summary>
        /// <param name="xeleList">The barcode data element.</param>
        private void SMBarcodeProductsScanning(XElement xeleList)
        {
            // The entry fields are filled first, so that AddingSMBarcodeProductsDataToBody or the
            // focused field works on the scanned values.
            FillingValuesOfTheEnteredBarcodeForSMProducts(xeleList);                        
            if (LoginUserOptions.AddProductsToBodyByScan)
            {
                // With AddProductsToBodyByScan on, the row is added immediately and no entry field
                // takes focus.
                AddingSMBarcodeProductsDataToBody();
            }
            else
            {
                // This is the same focus order as the non-SM path: quantity if allowed, then rate,
                // discount rate, discount, and finally Add.
                if (LoginUserOptions.EnableFocusOnQtyWhileBarcodeScanning && txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus();
                    this.txtQty.SelectAll();
                }
                else
                if (txtRate.IsEnabled && spRate.Visibility ==Visibility.Visible)
                {
                    txtRate.Focus();
                    this.txtRate.SelectAll();
                }
                else
                if (txtDiscRate.IsEnabled && spDiscRate.Visibility ==Visibility.Visible)
                {
                    txtDiscRate.Focus();
                    this.txtDiscRate.SelectAll();
                }
                else
                if (txtDisc.IsEnabled && spDisc.Visibility ==Visibility.Visible)
                {
                    txtDisc.Focus();
                    this.txtDisc.SelectAll();
                }
                else
                {
                    btnAdd.Focus();
                }
            }
        }

        /// <summary>
        /// Copies the attributes of one barcode element into _viewModel._articlesData; an attribute
        /// that is missing leaves the existing value in place, so values from an earlier scan can
        /// remain. A null element changes nothing.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcodeForSMProducts(System.Xml.Linq.XElement dataXEle)
        {
            if (dataXEle != null)
            {
                //Product
                CommonMstData product = new CommonMstData();
                // product starts as an empty record, so a missing ProductId leaves Id unset and
                // the product assignment below is skipped.
                if (dataXEle.Attribute("ProductId") != null)
                {
                    CommonMstData product1 = this.lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    // The fetched master record is checked against the view model's ProductList
                    // before use, which limits the result to products that list allows.
                    product = this.lh.ValidateWithGivenIdAndList(product1, this._viewModel.ProductList);
                }

                // Only a product with a positive Id replaces the current article product.
                if (product.Id > 0)
                {
                    this._viewModel._articlesData.Product = product;                 
                }

                //Unit
                CommonMstData Unit = new CommonMstData();
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                // The base unit is looked up with product.Id even when no product was found, and
                // in that case the fallback branch below keeps the current unit.
                MstBaseUnitData MbudFromDB = mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (MbudFromDB != null)
                {
                    Unit = MbudFromDB.BaseUnit;
                }

                // In both branches UnitList is left with exactly one entry, the unit that becomes
                // the article unit, so the combo cannot offer another unit for a scanned item.
                if (Unit != null && Unit.Id > 0)
                {
                   _viewModel.UnitList.Clear();
                    _viewModel.UnitList.Add(Unit);
                    // Setting ItemsSource to null first makes the combo re-read the same list
                    // instance, because assigning the same reference again would not refresh its
                    // items.
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;
                    this._viewModel._articlesData.Unit = Unit;
                }
                else
                {
                    // When no base unit is found, the unit already on the article is kept and
                    // becomes the only choice in the combo.
                    Unit = this._viewModel._articlesData.Unit;
                    this._viewModel.UnitList.Clear();
                    this._viewModel.UnitList.Add(Unit);
                    this.comboUnit.ItemsSource = null;
                    this.comboUnit.ItemsSource = this._viewModel.UnitList;
                    this._viewModel._articlesData.Unit = Unit;

                }

                if (dataXEle.Attribute("Barcode") != null)
                {
                    // The barcode attribute is stored as the article's SKU code.
                    this._viewModel._articlesData.SKUCode = dataXEle.Attribute("Barcode").Value;
                }

                // Convert.ToDecimal parses with the current culture and throws if the attribute
                // text is not numeric; the same holds for the MRP, SalesRate and SDiscRate
                // attributes.
                if (dataXEle.Attribute("AvailQty") != null)
                    this._viewModel._articlesData.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("AvailQty").Value);

                //  Qty
                this._viewModel._articlesData.Qty = 1;

                //  EANCode
                if (dataXEle.Attribute("ENCode") != null)
                    this._viewModel._articlesData.EANCode = dataXEle.Attribute("ENCode").Value;

                //  PLUCode
                if (dataXEle.Attribute("PLUCode") != null)
                    this._viewModel._articlesData.PLUCode = dataXEle.Attribute("PLUCode").Value;

                //  Rate
                if (dataXEle.Attribute("SalesRate") != null)
                {
                    // Rate and SalesRate both get the sales rate, so the editable rate starts
                    // equal to the rate stored with the product.
                    this._viewModel._articlesData.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                    this._viewModel._articlesData.SalesRate = this._viewModel._articlesData.Rate;
                }                

                // MRP
                if (dataXEle.Attribute("MRP") != null)
                    this._viewModel._articlesData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);


                //  DiscRate
                if (dataXEle.Attribute("SDiscRate") != null)
                {
                    // The sales discount percentage also becomes the editable discount rate, in
                    // the same way as the rate above.
                    this._viewModel._articlesData.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                    this._viewModel._articlesData.DiscRate = this._viewModel._articlesData.SaleDiscPercentage;
                }
                if (dataXEle.Attribute("ExpiryDate") != null)
                {
                    // Convert.ToDateTime also parses with the current culture and throws on text
                    // it cannot read as a date.
                    this._viewModel._articlesData.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                }
            }
        }

        /// <summary>
        /// Handles the Checked event of the chbxCard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            // Card and UPI are exclusive, so checking Card clears UPIChecked first; the amounts
            // are written after that, so this method's values are the ones that remain.
            if (_viewModel._summaryData.UPIChecked == true)
                _viewModel._summaryData.UPIChecked = false;
            // The balance is BillValue minus redeemed, credit voucher, exchange, coupon, adjusted
            // and gift voucher amounts; for example 1000−100−0−200−50−0−150 = 500 goes to Card,
            // while a balance of zero or less puts 0 on Card.
            if (_viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted - _viewModel._summaryData.GiftVoucherAmount > 0)
                _viewModel._summaryData.Card = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount;
            else
            {
                _viewModel._summaryData.Card = 0;
            }
            // The whole balance goes to one mode, so Cash and UPI are zeroed.
            _viewModel._summaryData.Cash = 0;
            _viewModel._summaryData.UPI = 0;
        }

        /// <summary>
        /// Handles the Unchecked event of the chbxCard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking Card moves the same balance to Cash, for example 500 on a 1000 bill with
            // 500 in deductions, or 0 when the deductions meet or exceed the bill.
            if (_viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount > 0)
                _viewModel._summaryData.Cash = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount;
            else
            {
                _viewModel._summaryData.Cash = 0;
            }
            // Card and UPI are zeroed so Cash holds the whole balance.
            _viewModel._summaryData.UPI = 0;
            _viewModel._summaryData.Card = 0;
        }

        /// <summary>
        /// Handles the Checked event of the chbxUPI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxUPI_Checked(object sender, RoutedEventArgs e)
        {
            // This mirrors chbxCard_Checked: clear the Card flag, then put the whole positive
            // balance on UPI.
            if (_viewModel._summaryData.CardChecked == true)
                _viewModel._summaryData.CardChecked = false;
            // This is the same balance formula as the Card handlers; a negative result, such as
            // deductions of 1200 on a bill of 1000, gives UPI 0 instead of a negative amount.
            if (_viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount > 0)
                _viewModel._summaryData.UPI = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount;
            else
            {
                _viewModel._summaryData.UPI = 0;
            }
            // Cash and Card are zeroed so UPI holds the whole balance.
            _viewModel._summaryData.Cash = 0;
            _viewModel._summaryData.Card = 0;
        }

        /// <summary>
        /// Handles the Unchecked event of the chbxUPI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxUPI_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking UPI, like unchecking Card, moves the positive balance back to Cash.
            if (_viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount > 0)
                _viewModel._summaryData.Cash = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue - _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount - _viewModel._summaryData.CouponsAmount - _viewModel._summaryData.Adjusted- _viewModel._summaryData.GiftVoucherAmount;
            else
            {
                _viewModel._summaryData.Cash = 0;
            }
            // Cash holds the whole balance, so UPI and Card are zeroed.
            _viewModel._summaryData.UPI = 0;
            _viewModel._summaryData.Card = 0;
        }
        #endregion Barcode Related Events

        #region Totals Group Events




        #endregion Totals Group Events

        #region Searh Panel Members & Functionalities


        #endregion

        #endregion

    

        /// <summary>
        /// Handles the Checked event of the chbxApplyBillDisc control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxApplyBillDisc_Checked(object sender, RoutedEventArgs e)
        {
            // Checking only shows the total bill discount panel; no amounts change until a
            // discount is entered.
            spTotalBillDisc.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Handles the Unchecked event of the chbxApplyBillDisc control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxApplyBillDisc_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking hides the panel and clears both the total discount and each row's
            // BillDisc, so no bill discount remains on any body row.
            spTotalBillDisc.Visibility = Visibility.Collapsed;
            this._viewModel._summaryData.TotalBillDisc = 0;
            foreach (AccountingPOSBodyData abd in _viewModel._bodyDataSource)
            {
                abd.BillDisc = 0;
            }
        }

        /// <summary>
        /// Handles the Checked event of the chbxCreditBill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxCreditBill_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Unchecked event of the chbxCreditBill control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void chbxCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the btnSearchPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            // The button does nothing but hand off to SearchPanel.
            SearchPanel();
        }
    }

}
