/*
 * Turns scanned barcodes, split barcodes, short-description picks and Excel rows into line items
 * in the POS body grid, and moves amounts between cash and card in the summary. Each interactive
 * path asks sth for an XElement describing the stock item, then FillingValuesOfTheEnteredBarcode
 * builds an AccountingPOSAdvancedBodyData row and either merges it into a matching row or appends
 * it. That method reports the affected row through a ref index, which GetBorderRowFocus and
 * ShowingFocusOnRecentlyAddedProduct then use to select and focus the row. All paths share
 * _viewModel._bodyDataSource, _headerData and _summaryData. Every lookup path first requires a
 * header StorageBin with Id above zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Constants;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.FusilEnums;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using Microsoft.Office.Interop.Excel;
using System.Data;
using Newtonsoft.Json;
using System.Net.Http;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        #region Implementation
        /// <summary>
        /// Replaces the body rows with rows read from an Excel range through ih, using the header
        /// branch, the party group with cash, bank and OD accounts, and the AccountingPOSForUKR
        /// master type id.
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            object[] _params = new object[] { _viewModel };

            List<AccountingPOSAdvancedBodyData> _bodyList = new List<AccountingPOSAdvancedBodyData>();
            _bodyList = ((List<object>)this.ih.GetDataFromExcelBranchWise(fileName, range, this.dgBody, new AccountingPOSAdvancedBodyData(this._viewModel), _params, sheetName, this._viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountingPOSForUKR))).Cast<AccountingPOSAdvancedBodyData>().ToList();

            if (_bodyList != null && _bodyList.Count > 0)
            {
                // Keeps only rows with a product Id above zero, a non-zero Qty and a non-empty
                // SKUCode. For example, a row with Qty 0 or a blank SKU is dropped. The kept rows
                // go into a new collection, which replaces the one cleared above.
                _viewModel._bodyDataSource = new ObservableCollection<AccountingPOSAdvancedBodyData>(_bodyList.Where(x => x.Product.Id > 0 && x.Qty != 0 && !string.IsNullOrEmpty(x.SKUCode)).ToList());
                // ToList forces the Select to run, so every kept row gets the header party and
                // sales account, and its Rate is copied into SalesRate.
                var query = _viewModel._bodyDataSource.Select(x =>
                    {
                        x.Party = _viewModel._headerData.Party;
                        x.SalesAccount = _viewModel._headerData.SalesAccount;
                        x.SalesRate = x.Rate;
                        return x;
                    }).ToList();
            }

            // The grid is set to null and back because _bodyDataSource may now be a different
            // collection object than the one the grid was showing.
            this.dgBody.ItemsSource = null;
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Totals are recalculated even when the import kept no rows, so the summary matches
            // the emptied grid.
            _viewModel.UpdateSummaryData();
        }

        /// <summary>
        /// Builds an exchange window and appends a "Ref Bill No" text column bound two-way to
        /// RefBillNo. Because the binding uses PropertyChanged, the source is updated on every
        /// keystroke rather than when the cell loses focus.
        /// </summary>
        private SMPOSExchangeWindowUC GetExchangingUC()
        {
            SMPOSExchangeWindowUC window = new SMPOSExchangeWindowUC(true);
            DataGridTextColumn refBillNo = new DataGridTextColumn();
            refBillNo.Header = "Ref Bill No";
            refBillNo.Width = 100.0;
            Binding refBillBinding = new Binding("RefBillNo");
            refBillBinding.Mode = BindingMode.TwoWay;
            refBillBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNo.Binding = refBillBinding;
            window.dgBody.Columns.Add(refBillNo);

            return window;
        }
        #endregion

        #region Events
        /// <summary>
        /// Moves a positive cash amount to card: Cash 250 becomes Card 250 and Cash 0. If Cash is
        /// already zero, Card is left as it was and Cash stays zero.
        /// </summary>
        private void chbxByCard_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.Cash > 0)
                _viewModel._summaryData.Card = _viewModel._summaryData.Cash;
            _viewModel._summaryData.Cash = 0;
        }

        /// <summary>
        /// Reverse of the checked handler: a positive Card amount moves to Cash and Card is set to
        /// zero.
        /// </summary>
        private void chbxByCard_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.Card > 0)
                _viewModel._summaryData.Cash = _viewModel._summaryData.Card;
            _viewModel._summaryData.Card = 0;
        }

        /// <summary>
        /// Nothing changes here except a BillValue change notification, so bindings re-read
        /// BillValue now that the credit-bill state has changed. The unchecked handler does the
        /// same.
        /// </summary>
        private void chbxIsCreditBill_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._summaryData.FirePropertyChanged("BillValue");
        }

        private void chbxIsCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._summaryData.FirePropertyChanged("BillValue");
        }
        #endregion

        #region Barcode
       
        #region Barcode
        /// <summary>
        /// Runs only when EnableKeyboardInSM is set. It opens a modal GetSMSStatusUC popup labelled
        /// with the barcode label text and acts only when OK was clicked and the popup returned
        /// non-empty text.
        /// </summary>
        private void txtBarcode_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC popUp = new GetSMSStatusUC(true, false, false, this.lblBarcode.Text, null, null);
                popUp.cwin.ShowDialog();
                if (popUp.cwin.OKClicked)
                {
                    if (!string.IsNullOrEmpty(popUp.txtResult.Text))
                    {
                        // The popup result is stored in the header's Barcode, while
                        // BarcodeAddingProcess reads txtBarcode.Text directly.
                        _viewModel._headerData.Barcode = popUp.txtResult.Text;
                        if (!string.IsNullOrEmpty(_viewModel._headerData.Barcode) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                        {
                            BarcodeAddingProcess();
                        }
                        else
                        {
                            // This message is reached when no storage bin with Id above zero is
                            // selected, because the barcode was already checked as non-empty
                            // above.
                            msh.MessageBox(MessageType.Message, "Branch && Barcode is Required.", true);
                            SetFocusToBarcode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the typed serial number or barcode in the current storage bin for this menu
        /// item. If the lookup returns an element with attributes, it is added as a line item and
        /// the affected row is selected and focused. If the text is empty or no storage bin is set,
        /// nothing happens, and the textbox is neither cleared nor refocused.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            if (!string.IsNullOrEmpty(this.txtBarcode.Text) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
            {
                XElement BarcodeXele = sth.BarcodeDataAddedtoBodyByEnteringSerialNo(this.txtBarcode.Text.ToString(), _viewModel._headerData.StorageBin, _fmData.MenuItemId);

                if (BarcodeXele != null && BarcodeXele.HasAttributes)
                {
                    int _rowIndex = 0;
                    FillingValuesOfTheEnteredBarcode(BarcodeXele, ref _rowIndex, 0, false, false);

                    GetBorderRowFocus(_rowIndex);
                    ShowingFocusOnRecentlyAddedProduct(_rowIndex);
                }
                // The textbox is cleared and refocused whether or not the barcode was found, so
                // the next scan starts on an empty field.
                this.txtBarcode.Text = string.Empty;

                this.txtBarcode.Focus();
                this.txtBarcode.SelectAll();
            }
        }

        /// <summary>
        /// Builds one body row from the attributes of dataXEle and merges or appends it. It writes
        /// the row position to indexOfRow. If no row is touched, indexOfRow keeps the caller's
        /// value, 0 for every caller here. isSplit supplies the quantity from isSpliQty. isWeight
        /// chooses which weight dialog a weight-type product opens. A null or attribute-less
        /// element produces the "Barcode does not exist." message.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle, ref int indexOfRow, decimal isSpliQty, bool isSplit, bool isWeight)
        {
            if (dataXEle != null && dataXEle.HasAttributes)
            {
                // The whole row build is skipped with an "expired" message when the view model's
                // DoNotAllowExpiryStock returns false for this element.
                if (_viewModel.DoNotAllowExpiryStock(dataXEle))
                {
                    bool _isWeightOk = true;

                    AccountingPOSAdvancedBodyData _bodyData = new AccountingPOSAdvancedBodyData(_viewModel);
                    if (dataXEle.Attribute("ProductId") != null)
                    {
                        _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    }

                    if (dataXEle.Attribute("AvailQty") != null)
                    {
                        _bodyData.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("AvailQty").Value);
                    }
                    
                    // The base unit record is looked up by product Id. It supplies the unit, the
                    // serial-number type, and the test for whether the product is sold by weight.
                    MstBaseUnitData _mstBaseUnitData = mph.GetMstBaseUnitDataByGivenId(_bodyData.Product.Id);

                    // Quantity rules: a split barcode uses the quantity decoded from it. A
                    // weight-type product takes the quantity entered in SMProductWeightWindow,
                    // constructed with or without the extra true argument depending on isWeight.
                    // Any other product gets quantity 1.
                    if (isSplit)
                        _bodyData.Qty = isSpliQty;
                    else
                    {
                        if (isWeight && _mstBaseUnitData != null && _mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weight)))
                        {
                            SMProductWeightWindow SMWeightedQty = new SMProductWeightWindow(_bodyData.Product.Name);
                            if (SMWeightedQty._cwin.OKClicked)
                                _bodyData.Qty = SMWeightedQty.data.Qty;
                            else
                                _isWeightOk = false;
                        }
                        else if (_mstBaseUnitData != null && _mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weight)))
                        {
                            SMProductWeightWindow SMWeightedQty = new SMProductWeightWindow(_bodyData.Product.Name, true);
                            if (SMWeightedQty._cwin.OKClicked)
                                _bodyData.Qty = SMWeightedQty.data.Qty;
                            else
                                _isWeightOk = false;
                        }
                        else
                            _bodyData.Qty = 1;
                    }

                    // When a weight dialog is cancelled, _isWeightOk is false and the method ends
                    // without adding a row or showing a message.
                    if (_isWeightOk)
                    {
                        if (_mstBaseUnitData != null)
                        {
                            _bodyData.Unit = _mstBaseUnitData.BaseUnit;
                            _bodyData.IsSerialNoProduct = _mstBaseUnitData.IsSerialNoProduct;
                        }
                        if (dataXEle.Attribute("Barcode") != null)
                        {
                            _bodyData.SKUCode = dataXEle.Attribute("Barcode").Value;
                        }
                        if (dataXEle.Attribute("ENCode") != null)
                        {
                            _bodyData.EANCode = dataXEle.Attribute("ENCode").Value;
                        }
                        if (dataXEle.Attribute("PLUCode") != null)
                        {
                            _bodyData.PLUCode = dataXEle.Attribute("PLUCode").Value;
                        }
                        // Rate, MRP and SDiscRate each also fill a second field (SalesRate,
                        // OriginalMRP, DiscRate), so the looked-up values survive later edits to
                        // the working fields.
                        if (dataXEle.Attribute("SalesRate") != null)
                        {
                            _bodyData.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                            _bodyData.SalesRate = _bodyData.Rate;
                        }
                        if (dataXEle.Attribute("MRP") != null)
                        {
                            _bodyData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                            _bodyData.OriginalMRP = _bodyData.MRP;
                        }
                        if (dataXEle.Attribute("SDiscRate") != null)
                        {
                            _bodyData.DiscRate = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                            _bodyData.SDiscRate = _bodyData.DiscRate;
                        }
                        if (dataXEle.Attribute("ExpiryDate") != null)
                        {
                            _bodyData.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                        }
                        if (dataXEle.Attribute("Disc1Percentage") != null)
                        {
                            _bodyData.Disc1Percentage = Convert.ToDecimal(dataXEle.Attribute("Disc1Percentage").Value);
                        }
                        if (dataXEle.Attribute("Disc2Percentage") != null)
                        {
                            _bodyData.Disc2Percentage = Convert.ToDecimal(dataXEle.Attribute("Disc2Percentage").Value);
                        }
                        if (dataXEle.Attribute("BrandId") != null)
                            _bodyData.Brand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);
                        if (dataXEle.Attribute("CategoryId") != null)
                            _bodyData.Category = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);
                        if (dataXEle.Attribute("SubCategoryId") != null)
                            _bodyData.SubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);
                        if (dataXEle.Attribute("TypeId") != null)
                            _bodyData.Type = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
                        if (dataXEle.Attribute("SubTypeId") != null)
                            _bodyData.SubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
                        if (dataXEle.Attribute("StyleId") != null)
                            _bodyData.Style = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
                        if (dataXEle.Attribute("VariantId") != null)
                            _bodyData.Variant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);
                        if (dataXEle.Attribute("ConsignmentNo") != null)
                            _bodyData.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                        if (dataXEle.Attribute("PartNo2") != null)
                            _bodyData.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                        if (dataXEle.Attribute("PRate") != null)
                            _bodyData.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                        if (dataXEle.Attribute("MarginRate") != null)
                            _bodyData.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                        if (dataXEle.Attribute("ColorId") != null)
                            _bodyData.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                        if (dataXEle.Attribute("SizeId") != null)
                            _bodyData.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                        // The sales account always comes from the header, even when the element
                        // carries other account data.
                        _bodyData.SalesAccount = _viewModel._headerData.SalesAccount;

                        // With party-wise price lists enabled, the view model sets discMember,
                        // which picks the discount that becomes DiscRate. "Disc1Percentage" takes
                        // Disc1Percentage, "Disc2Percentage" takes Disc2Percentage, and an empty
                        // value sets DiscRate to 0. This happens before the duplicate search,
                        // which compares DiscRate.
                        if (LoginUserOptions.PartyWisePriceListBasedDiscRate)
                        {
                            _viewModel.SetPartyWisePriceListsBasedDiscRate();
                            if (!string.IsNullOrEmpty(_viewModel.discMember))
                            {
                                if (_viewModel.discMember.Equals("DiscRate"))
                                    _bodyData.DiscRate = _bodyData.DiscRate;
                                if (_viewModel.discMember.Equals("Disc1Percentage"))
                                    _bodyData.DiscRate = _bodyData.Disc1Percentage;
                                if (_viewModel.discMember.Equals("Disc2Percentage"))
                                    _bodyData.DiscRate = _bodyData.Disc2Percentage;
                            }
                            else
                                _bodyData.DiscRate = 0;
                            // discMember is reset after every use, so a later scan never reuses a
                            // stale choice.
                            _viewModel.discMember = string.Empty;
                        }

                        // A row is added or merged only for a resolved product with Id above zero.
                        // Otherwise the method ends silently.
                        if (_bodyData.Product != null && _bodyData.Product.Id > 0)
                        {
                            List<AccountingPOSAdvancedBodyData> filteredBodyData = new List<AccountingPOSAdvancedBodyData>();
                            // Non-weight products merge into an existing row only if all of these
                            // match: product, unit, SKU/EAN/PLU codes (case-insensitive), rate,
                            // MRP, sales rate, discount rate and the expiry date's day. Weight
                            // products never search, so each weighing becomes its own row.
                            if (!_bodyData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weight)))
                                filteredBodyData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_bodyData.Product.Id)
                                    && x.Unit.Id.Equals(_bodyData.Unit.Id)
                                    && x.SKUCode.ToLower().Equals(_bodyData.SKUCode.ToLower())
                                    && x.EANCode.ToLower().Equals(_bodyData.EANCode.ToLower())
                                    && x.PLUCode.ToLower().Equals(_bodyData.PLUCode.ToLower())
                                    && x.Rate.Equals(_bodyData.Rate)
                                    && _bodyData.MRP.Equals(x.MRP)
                                    && _bodyData.SalesRate.Equals(x.SalesRate)
                                    && _bodyData.DiscRate.Equals(x.DiscRate)
                                    && _bodyData.ExpiryDate.Date.Equals(x.ExpiryDate.Date)
                                  ).ToList();
                            if (filteredBodyData != null && filteredBodyData.Count > 0)
                            {
                                // The merge is allowed when the existing quantity plus one fits
                                // the available stock, or when DoNotAllowNegativeStock is off. For
                                // example, with AvailableQty 5, an existing Qty of 4 passes (5 ≤
                                // 5) and Qty 5 is refused.
                                if (filteredBodyData[0].Qty + 1 <= filteredBodyData[0].AvailableQty || !LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    filteredBodyData[0].Qty = filteredBodyData[0].Qty + _bodyData.Qty;
                                    // The scanned row's Disc is added only when the existing row
                                    // has no discount rate. The scanned Rate replaces the existing
                                    // Rate only when the existing Rate is zero.
                                    if (filteredBodyData[0].DiscRate.Equals(0))
                                        filteredBodyData[0].Disc = filteredBodyData[0].Disc + _bodyData.Disc;
                                    if (filteredBodyData[0].Rate.Equals(0))
                                        filteredBodyData[0].Rate = _bodyData.Rate;
                                    filteredBodyData[0].DiscApply = false;
                                    filteredBodyData[0].IsComboSchemeApplied = false;
                                    // The index of the merged row is reported back, and the header
                                    // shows that row's rate, net and product.
                                    indexOfRow = _viewModel._bodyDataSource.IndexOf(filteredBodyData[0]);
                                    _viewModel._headerData.ProductRate = filteredBodyData[0].Rate;
                                    _viewModel._headerData.ProductNet = filteredBodyData[0].Net;
                                    _viewModel._headerData.Product = filteredBodyData[0].Product;
                                    // _bodyData now carries the merged total quantity, so the pole
                                    // display shows the row's new total rather than the scanned
                                    // amount.
                                    _bodyData.Qty = filteredBodyData[0].Qty;
                                    POSPoleDisplayProcess(2, _bodyData);
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Message, "Qty should be less than or equal to available Qty.");
                                }
                            }
                            else
                            {
                                // New-row path: the header product fields are taken from the new
                                // row, and its tax rates are set before it joins the collection.
                                _viewModel._headerData.ProductRate = _bodyData.Rate;
                                _viewModel._headerData.ProductNet = _bodyData.Net;
                                _viewModel._headerData.Product = _bodyData.Product;
                                _bodyData.SetTaxRates();
                                // RNo is one more than the last row's RNo, not the largest. If the
                                // last row has RNo 7, the new one gets 8. An empty grid starts at
                                // 1.
                                if (_viewModel._bodyDataSource.Count() > 0)
                                    _bodyData.RNo = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count() - 1].RNo + 1;
                                else
                                    _bodyData.RNo = 1;
                                _viewModel._bodyDataSource.Add(_bodyData);
                                indexOfRow = _viewModel._bodyDataSource.IndexOf(_bodyData);

                                // Summary totals are recalculated after the append, and then the
                                // pole display is updated.
                                _viewModel.UpdateSummaryData();
                                POSPoleDisplayProcess(2, _bodyData);
                            }
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Expired products should not be allowed.", true);
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Barcode does not exist.", true);
            }
        }
       
        /// <summary>
        /// Forwards to pdh only when EnablePoleDisplay is set. It passes the stored pole display
        /// element, the header, the row, the summary, all rows, the grid and SerialPort. Both
        /// callers here pass 2 as xeleNo.
        /// </summary>
        private void POSPoleDisplayProcess(int xeleNo, AccountingPOSAdvancedBodyData bodyData)
        {
            if(LoginUserOptions.EnablePoleDisplay)
                pdh.PoleDisplay(xeleNo, poleDisplayXEle, _viewModel._headerData, bodyData, _viewModel._summaryData, _viewModel._bodyDataSource, this.dgBody, SerialPort);
        }

        /// <summary>
        /// Selects the grid row at index and deselects every other row. Rows for which
        /// DataGridHelper.GetRow returns null are skipped. A negative index selects nothing but
        /// still clears the other selections.
        /// </summary>
        private void GetBorderRowFocus(int index)
        {
            var currentCell = dgBody.CurrentCell;

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int _index = index;
                if (_index >= 0 && this.dgBody.ItemsSource != null)
                {

                    DataGridRow dr = DataGridHelper.GetRow(this.dgBody, _index);

                    if (dr != null)
                    {
                        dr.IsSelected = true;
                    }
                }

                foreach (AccountingPOSAdvancedBodyData item in _viewModel._bodyDataSource)
                {
                    if (!_viewModel._bodyDataSource.IndexOf(item).Equals(_index))
                    {
                        DataGridRow dr = DataGridHelper.GetRow(this.dgBody, _viewModel._bodyDataSource.IndexOf(item));

                        if (dr != null)
                        {
                            dr.IsSelected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus into the affected row, scrolls it into view, and then returns focus
        /// to txtBarcode so scanning can continue. Any exception, such as a grid with no columns,
        /// is swallowed.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (this.dgBody != null)
                {
                    UserControl userControl = new UserControl();

                    int _colIndex = 0;
                    DataGridColumn dgCol = this.dgBody.Columns[0];
                    // The loop stops at the first visible, read-only column, which becomes the
                    // column of the focused cell.
                    for (_colIndex = 0; _colIndex < this.dgBody.Columns.Count; _colIndex++)
                    {
                        dgCol = this.dgBody.Columns[_colIndex];
                        if (dgCol != null && dgCol.Visibility == System.Windows.Visibility.Visible && dgCol.IsReadOnly == true)
                        {
                            break;
                        }
                    }

                    int _rowIndex = index;
                    var _cell = DataGridHelper.GetCell(this.dgBody, _rowIndex, _colIndex);

                    if (_cell != null)
                    {
                        _cell.Focus();
                        if (this.dgBody.CurrentItem != null && this.dgBody.CurrentColumn != null)
                        {
                            // The scroll viewer is moved first, then the grid scrolls to the
                            // current item and column. This runs only when the grid has both a
                            // current item and a current column after the cell takes focus.
                            this.svDataGrid.ScrollToVerticalOffset(1);
                            this.dgBody.ScrollIntoView(this.dgBody.CurrentItem, this.dgBody.CurrentColumn);
                        }
                    }

                    this.txtBarcode.Focus();
                }
            }
            catch { }
        }

        /// <summary>
        /// On-screen keyboard path for split barcodes. It works like txtBarcode_GotFocus, but
        /// stores the result in the header's SplitableBarcode and calls
        /// GetDataForSplitableBarcodes, which reads txtSplitableBarcode.Text.
        /// </summary>
        private void txtSplitableBarcode_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC popUp = new GetSMSStatusUC(true, false, false, lblSplitableBarcode.Text, null, null);
                popUp.cwin.ShowDialog();
                if (popUp.cwin.OKClicked)
                {
                    if (!string.IsNullOrEmpty(popUp.txtResult.Text))
                    {
                        _viewModel._headerData.SplitableBarcode = popUp.txtResult.Text;
                        if (!string.IsNullOrEmpty(_viewModel._headerData.SplitableBarcode) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                        {
                            GetDataForSplitableBarcodes();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Branch && Barcode is Required.", true);
                            SetFocusToBarcode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The combo's own key handling runs first through ch, then the same Enter/Tab handling as
        /// the short-description textbox.
        /// </summary>
        private void comboShortDesc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstShortDesc, sender as System.Windows.Controls.ComboBox, e, this.ProductsList, MasterType.Product, 0);
            txtShortDesc_PreviewKeyDown(sender, e);
        }

        private void txtShortDesc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on a fresh key press of Enter or Tab. Shift+Tab is excluded, so moving
            // focus backwards never adds a product.
            if (!e.IsUp && !e.IsRepeat && (e.Key == Key.Return || e.Key == Key.Tab) &&
                !(e.KeyboardDevice.Modifiers == ModifierKeys.Shift))
            {
                if (_viewModel._headerData.ShortDesc != null && _viewModel._headerData.ShortDesc.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // Looks up stock by the selected short description's name. isWeight is passed
                    // as true, so weight products open the first weight dialog variant.
                    XElement BarcodeXele = sth.BarcodeDataAddedtoBodyByEnteringProductName(this._viewModel._headerData.ShortDesc.Name, _viewModel._headerData.StorageBin, _fmData.MenuItemId);

                    if (BarcodeXele != null && BarcodeXele.HasAttributes)
                    {
                        int _rowIndex = 0;

                        FillingValuesOfTheEnteredBarcode(BarcodeXele, ref _rowIndex, 0, false, true);

                        GetBorderRowFocus(_rowIndex);
                        ShowingFocusOnRecentlyAddedProduct(_rowIndex);
                    }

                    _viewModel._headerData.ShortDesc = null;

                    SetFocusToBarcode();
                }
                else
                {
                    // With a missing short description or storage bin, Tab moves on silently and
                    // only Enter shows the message.
                    if (e.Key != Key.Tab)
                    {
                        msh.MessageBox(MessageType.Message, "Branch && Short Desc is Required.", true);
                        SetFocusToBarcode();
                    }
                }
            }
        }

        private void comboShortDesc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstShortDesc, sender as System.Windows.Controls.ComboBox, e, this.ProductsList, MasterType.Product, 0);
        }

        private void comboShortDesc_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }

        /// <summary>
        /// Same Enter/Tab rule as the short-description handler, but without the repeat and Shift
        /// checks.
        /// </summary>
        private void txtSplitableBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.SplitableBarcode) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    GetDataForSplitableBarcodes();
                }
                else
                {
                    if (e.Key != Key.Tab)
                    {
                        msh.MessageBox(MessageType.Message, "Branch && Barcode is Required.", true);
                        SetFocusToBarcode();
                    }
                }
            }
        }

        /// <summary>
        /// Splits the entered split barcode into an SKU and a quantity, then adds that SKU with
        /// that quantity. sbConfigList is refreshed from sth on every call before the text is
        /// decoded. The header value is cleared and focus returns to the barcode field even when
        /// decoding or lookup fails.
        /// </summary>
        private void GetDataForSplitableBarcodes()
        {
            string _xmlStr = string.Empty;
            sbConfigList = sth.GetSMSplitableBarcodeConfigurationDataListBaseOnLength();
            if (sbConfigList != null && sbConfigList.Count > 0)
            {
                // An empty returned string means the text could not be decoded, and nothing is
                // added.
                _xmlStr = sth.SetSMSplitableBarcodeConfigurationXElementForQty(sbConfigList, this.txtSplitableBarcode.Text);
                if (!string.IsNullOrEmpty(_xmlStr))
                {
                    XElement _xele = XElement.Parse(_xmlStr);
                    if (_xele != null && _xele.HasElements)
                    {
                        string _sku = string.Empty;
                        decimal _qty = 0;
                        // If several child elements carry SKU or Qty, the last value read wins. A
                        // missing Qty leaves the quantity at 0, and that 0 is then used as the
                        // split quantity.
                        foreach (XElement item in _xele.Elements())
                        {
                            if (item.Attribute("SKU") != null)
                                _sku = item.Attribute("SKU").Value;
                            if (item.Attribute("Qty") != null)
                                _qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                        }
                        if (!string.IsNullOrEmpty(_sku))
                        {
                            XElement _dataXEle = sth.BarcodeDataAddedtoBodyByEnteringSplitableBarcode(_sku.ToString(), _viewModel._headerData.StorageBin, _fmData.MenuItemId);

                            int _rowIndex = 0;
                            // The lookup result is passed on even if it is null, so an unknown SKU
                            // ends with the "Barcode does not exist." message from the row
                            // builder.
                            FillingValuesOfTheEnteredBarcode(_dataXEle, ref _rowIndex, _qty, true, false);

                            GetBorderRowFocus(_rowIndex);
                            ShowingFocusOnRecentlyAddedProduct(_rowIndex);
                        }

                    }
                }
            }

            _viewModel._headerData.SplitableBarcode = string.Empty;
            SetFocusToBarcode();
        }

        /// <summary>
        /// On-screen keyboard path for picking a product by short description from ProductsList.
        /// Only a selection with Id above zero is copied into the header and added through
        /// ProductAddingProcess.
        /// </summary>
        private void comboShortDesc_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC popUp = new GetSMSStatusUC(false, true, false, lblShortDesc.Text, ProductsList, null);
                popUp.cwin.ShowDialog();
                if (popUp.cwin.OKClicked)
                {
                    if (popUp._headerData.ShortDesc != null && popUp._headerData.ShortDesc.Id > 0)
                    {
                        _viewModel._headerData.ShortDesc = popUp._headerData.ShortDesc;
                        if (_viewModel._headerData.ShortDesc != null && _viewModel._headerData.ShortDesc.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                        {
                            ProductAddingProcess();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Branch && Barcode is Required.", true);
                            SetFocusToBarcode();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same lookup and add as the Enter path of txtShortDesc_PreviewKeyDown. Callers must set
        /// ShortDesc first, because its Id is read before any null check.
        /// </summary>
        private void ProductAddingProcess()
        {
            if (_viewModel._headerData.ShortDesc.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
            {
                XElement BarcodeXele = sth.BarcodeDataAddedtoBodyByEnteringProductName(this._viewModel._headerData.ShortDesc.Name, _viewModel._headerData.StorageBin, _fmData.MenuItemId);

                if (BarcodeXele != null && BarcodeXele.HasAttributes)
                {
                    int _rowIndex = 0;

                    FillingValuesOfTheEnteredBarcode(BarcodeXele, ref _rowIndex, 0, false, true);

                    GetBorderRowFocus(_rowIndex);
                    ShowingFocusOnRecentlyAddedProduct(_rowIndex);
                }

                _viewModel._headerData.ShortDesc = null;

                // Focus returns to the short-description combo rather than the barcode field, so
                // the next product can be picked straight away.
                comboShortDesc.Focus();
            }

        }
        #endregion

        #region Customer
        /// <summary>
        /// Only the Enter key triggers the customer lookup. Other keys pass through unchanged.
        /// </summary>
        private void txtCustomer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                GetCustomerDetails();
            }
        }
        #endregion
      

     
        #endregion
    }
}
