/*
 * Handles product entry on a retail purchase voucher screen. A scanned serial number or a chosen
 * product is looked up through helper calls, and a returned XML row fills the shared entry record
 * `_viewModel._barcodePrpertiesData`, which is bound to the calculation panel. When several rows
 * come back, or when the scan-add option is off, a pop-up lets the user pick one row first. The
 * Add button validates that record, then either merges it into a matching body line or appends it
 * to `_viewModel._bodyDataSource`. It then refreshes footer totals, swaps in a fresh entry record
 * and focuses the affected grid row. Other helpers decide whether a saved voucher may be edited or
 * deleted, recompute the rate in a calculator window, restrict PLU code input and show the last
 * voucher number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using TalleTor;
using PrivoLia.TransactionsModel;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using PrivoLia;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using RalbeFen.Transactions.Purchase;
using TalleTor.Helpers;
using TalleTor.Constants;
using FensaLia;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for RetailPurchaseVouchersUC.xaml
    /// </summary>
    public partial class RetailPurchaseVouchersUC : UserControl
    {
        /// <summary>
        /// This method is used for checking the trasaction which can be Edited or Deleted
        /// </summary>
        /// <param name="vs"></param>
        /// <param name="vn"></param>
        /// <param name="delOredit"></param>
        /// <returns></returns>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            // The voucher is identified by its series and number joined into one display string.
            // It is sent to the stored procedure with the screen's menu item id, as attributes of
            // a single VoucherData element.
            string vsno = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement xe = new XElement("Voucher",
                  new XElement("VoucherData",
                  new XAttribute("MenuItemId", _fmData.MenuItemId),
                  new XAttribute("VoucherNo", vsno)));


            string result = string.Empty;
            // With the RMA option on, the check runs a different stored procedure under the
            // PurchaseVoucher transaction type, and its message speaks of barcodes instead of
            // products. Both branches read the result the same way. "1" blocks the action with a
            // message. Any other non-empty value, such as "0", allows it. A null or empty result
            // blocks it silently, with no message.
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                result = dch.GetResultFromDataBase(LandevelEnums.SPName.AllowToEditOrDeleteQtyValidationForRMControl.ToString(), xe, LandevelEnums.TransType.PurchaseVoucher.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vsNoToBeDisplay = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(LandevelEnums.MessageType.Info, "You can't " + delOredit + " this transaction " + vsNoToBeDisplay + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else return true;
                }
                else return false;
            }
            else
            {

                // Without the RMA option, the general quantity validation procedure runs under the
                // RetailPurchaseVoucher transaction type. The rules for "1", other values and
                // empty results are the same as in the RMA branch.
                result = dch.GetResultFromDataBase(LandevelEnums.SPName.AllowToEditOrDeleteQtyValidationControl.ToString(), xe, LandevelEnums.TransType.RetailPurchaseVoucher.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vsNoToBeDisplay = vsnd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(LandevelEnums.MessageType.Info, "You can't " + delOredit + " this transaction " + vsNoToBeDisplay + " because some of the products were sold or used.");
                        return false;
                    }
                    else return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// The calculator opens only for a chosen product with a positive Id and a received
        /// quantity above zero. It is given the entry record, the header's Inclusive flag and true.
        /// Back here, only the Rate is assigned, and only when the user confirms with OK.
        /// </summary>
        private void btnReCalculate_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._barcodePrpertiesData.Product != null && _viewModel._barcodePrpertiesData.Product.Id > 0 && _viewModel._barcodePrpertiesData.Qty > 0)
            {
                RalbeFen.Tools.CalculatorUC calculator = new RalbeFen.Tools.CalculatorUC(_viewModel._barcodePrpertiesData, _viewModel._headerData.Inclusive, true);
                if (calculator.win.OKClicked)
                {
                    _viewModel._barcodePrpertiesData.Rate = calculator._calculatordata.Rate;
                }
            }
        }

        /// <summary>
        /// This method will add the Product to Considered Body After Validation based on Sales Rate and MRP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Received and free quantity are checked as a sum, so a line made only of free goods
            // (Qty 0, FreeQty 5) is still accepted. A missing product is treated like any other
            // missing mandatory field.
            if ((!string.IsNullOrEmpty(_viewModel._barcodePrpertiesData.Code)) && ((_viewModel._barcodePrpertiesData.Qty + _viewModel._barcodePrpertiesData.FreeQty) > 0) && (_viewModel._barcodePrpertiesData.Product != null && _viewModel._barcodePrpertiesData.Product.Id > 0))
            {
                // A line that passes the mandatory-field check still has to pass the
                // sales-rate-against-MRP rule before it is copied into the body.
                if (ValidateSaleRateWithMRPForAdd(_viewModel._barcodePrpertiesData.SalesRate, _viewModel._barcodePrpertiesData.MRP))
                {
                    FillingBodayDataWhenAddClick();
                }
            }
            else
            {
                // On failure nothing is added, the entry record is kept as it is, and focus moves
                // to the received quantity box so the user can correct it.
                msh.MessageBox(LandevelEnums.MessageType.Info, "(SKU Code or Click Button 'New') , Product and (Received Qty or Free Qty) should be mandatory.");
                txtRecdQty.Focus();
            }
        }

        /// <summary>
        /// This method will validate the Sale Rate With MRP for Add 
        /// </summary>
        /// <param name="SalesPrice"></param>
        /// <param name="Mrp"></param>
        /// <returns></returns>
        private bool ValidateSaleRateWithMRPForAdd(decimal SalesPrice,decimal Mrp)
        {
        
            // The MRP check runs only when the login option asks for it and the MRP is above zero,
            // so an MRP of 0 means no limit. With MRP 100, a sales rate of 100 passes because
            // equality is allowed, while 120 shows the message and returns false.
            if (LoginUserOptions.ValidateSaleRateWithMRP && Mrp>0)
            {
                if (SalesPrice<=Mrp)
                {

                    return true;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Salesprice should be less then MRP.");
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Builds a new body line by copying the entry record field by field. Remarks go into
        /// Narration1, and the contra account comes from the header rather than the entry record.
        /// </summary>
        private void FillingBodayDataWhenAddClick()
        {
            // i ends up as the grid row of the line that was changed or added, and the grid
            // focuses that row afterwards.
            int i = 0;
            //Fill Body Data
            PurchaseVouchersBodyData bodyData = new PurchaseVouchersBodyData(_viewModel);
            bodyData.Code = _viewModel._barcodePrpertiesData.Code;
            bodyData.Product = _viewModel._barcodePrpertiesData.Product;
            bodyData.HSN = _viewModel._barcodePrpertiesData.HSN;
            bodyData.Unit = _viewModel._barcodePrpertiesData.Unit;
            bodyData.IsSerialNoProduct = _viewModel._barcodePrpertiesData.IsSerialNoProduct;
            bodyData.PartNo2 = _viewModel._barcodePrpertiesData.PartNo2;
            bodyData.LineInfo = _viewModel._barcodePrpertiesData.LineInfo;
            bodyData.Rate = _viewModel._barcodePrpertiesData.Rate;
            bodyData.MRP = _viewModel._barcodePrpertiesData.MRP;
            bodyData.MarginPercentage = _viewModel._barcodePrpertiesData.MarginPercentage;
            bodyData.SaleDiscPercentage = _viewModel._barcodePrpertiesData.SaleDiscPercentage;
            bodyData.SalesRate = _viewModel._barcodePrpertiesData.SalesRate;
            bodyData.ExpiryDate = _viewModel._barcodePrpertiesData.ExpiryDate;
            bodyData.Qty = _viewModel._barcodePrpertiesData.Qty;
            bodyData.FreeQty = _viewModel._barcodePrpertiesData.FreeQty;
            bodyData.STRate = _viewModel._barcodePrpertiesData.STRate;
            bodyData.ST = _viewModel._barcodePrpertiesData.ST;
            bodyData.VATRate = _viewModel._barcodePrpertiesData.VATRate;
            bodyData.VAT = _viewModel._barcodePrpertiesData.VAT;
            bodyData.CSTRate = _viewModel._barcodePrpertiesData.CSTRate;
            bodyData.CST = _viewModel._barcodePrpertiesData.CST;
            bodyData.CessRate = _viewModel._barcodePrpertiesData.CessRate;
            bodyData.Cess = _viewModel._barcodePrpertiesData.Cess;
            bodyData.Net = _viewModel._barcodePrpertiesData.Net;
            bodyData.Narration1 = _viewModel._barcodePrpertiesData.Remarks;
            bodyData.ContraAccount = _viewModel._headerData.ContraAccount;
            bodyData.Color = _viewModel._barcodePrpertiesData.Color;
            bodyData.Size = _viewModel._barcodePrpertiesData.Size;
            bodyData.Brand = _viewModel._barcodePrpertiesData.Brand;
            bodyData.Category = _viewModel._barcodePrpertiesData.Category;
            bodyData.SubCategory = _viewModel._barcodePrpertiesData.SubCategory;
            bodyData.Style = _viewModel._barcodePrpertiesData.Style;
            bodyData.Type = _viewModel._barcodePrpertiesData.Type;
            bodyData.SubType = _viewModel._barcodePrpertiesData.SubType;
            bodyData.SubCategory = _viewModel._barcodePrpertiesData.SubCategory;
            bodyData.Variant = _viewModel._barcodePrpertiesData.Variant;
            bodyData.Rack = _viewModel._barcodePrpertiesData.Rack;
            bodyData.StyleNo = _viewModel._barcodePrpertiesData.StyleNo;
            bodyData.UPLUG = _viewModel._barcodePrpertiesData.UPLUG;

            // A line counts as a duplicate only if every key matches. Product and unit ids must
            // match, and Code, LineInfo and PartNo2 are compared case-insensitively. Rate, MRP,
            // margin, sales rate, sale discount and expiry date must be equal. Every existing line
            // and the new record must have Product, Unit and these strings set, because all of
            // them are dereferenced here.
            List<PurchaseVouchersBodyData> productList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(bodyData.Product.Id) &&
                (x.Unit.Id.Equals(bodyData.Unit.Id) && x.Code.ToLower().Equals(bodyData.Code.ToLower()) && x.LineInfo.ToLower().Equals(bodyData.LineInfo.ToLower()) && x.PartNo2.ToLower().Equals(bodyData.PartNo2.ToLower()))
                && x.Rate.Equals(bodyData.Rate) && x.MRP.Equals(bodyData.MRP) && x.MarginPercentage.Equals(bodyData.MarginPercentage)
                && x.SalesRate.Equals(bodyData.SalesRate) && x.SaleDiscPercentage.Equals(bodyData.SaleDiscPercentage) && x.ExpiryDate.Equals(bodyData.ExpiryDate))
                .ToList();

            // Only the first matching line is updated. Quantities, free quantities, assessable
            // value, each tax amount and Net are added to it, and its rates stay as they are since
            // they already matched. For example, an existing line with Qty 2 and Net 200, plus a
            // new entry with Qty 1 and Net 100, becomes Qty 3 and Net 300.
            if (productList != null && productList.Count > 0)
            {
                productList[0].Qty = productList[0].Qty + bodyData.Qty;
                productList[0].FreeQty = productList[0].FreeQty + bodyData.FreeQty;
                productList[0].AssVal = productList[0].AssVal + bodyData.AssVal;
                productList[0].VAT = productList[0].VAT + bodyData.VAT;
                productList[0].ST = productList[0].ST + bodyData.ST;
                productList[0].Cess = productList[0].Cess + bodyData.Cess;
                productList[0].CST = productList[0].CST + bodyData.CST;
                productList[0].Net = productList[0].Net + bodyData.Net;

                i = _viewModel._bodyDataSource.IndexOf(productList[0]);
            }
            else
            {
                // With no match, the new record becomes its own row, and its position in the
                // collection is the row focused later.
                _viewModel._bodyDataSource.Add(bodyData);
                i = _viewModel._bodyDataSource.IndexOf(bodyData);
            }
            //Update Footer Data
            _viewModel.UpdateFooterData();
            //Clear childwindow Data
            ClearBarcodePropertiesPanel();
            //Scrolling To Recently Added Product
            ShowingFocusOnRecentlyAddedProduct(i);
            //Initialising 
            txtSerialNo.Text = string.Empty;
            //Shifin focus
            SetFocus();
        }

        /// <summary>
        /// This method is used to set focus.
        /// </summary>
        private void SetFocus()
        {
            // Focus handling for the calculation panel is left to the control helper, which
            // receives the panel itself.
            ch.ControlFocusApplying(wpCalculation);
        }

        /// <summary>
        /// This method is used to sholw focus on recentlyAdded prduct.
        /// </summary>
        /// <param name="index"></param>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            // The loop stops at the first column that is both visible and read-only, and that
            // column's cell on the target row gets focus. For columns [hidden, visible editable,
            // visible read-only], the index ends at 2. If no column qualifies, mainColumnIndex
            // ends equal to the column count.
            try
            {
                if (dgBody != null)
                {
                    UserControl uc = new UserControl();
                    int mainColumnIndex = 0;
                    DataGridColumn column = dgBody.Columns[0];

                    for (mainColumnIndex = 0; mainColumnIndex < dgBody.Columns.Count; mainColumnIndex++)
                    {
                        column = dgBody.Columns[mainColumnIndex];
                        if (column != null)
                        {
                            if (column.Visibility == Visibility.Visible)
                            {
                                if (column.IsReadOnly)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    int i = index;
                    // The row index comes from the caller, which is the position in the body
                    // collection of the line just added or merged.
                    DataGridCell objDataGridCell = DataGridHelper.GetCell(dgBody, i, mainColumnIndex);
                    if (objDataGridCell != null)
                    {
                        objDataGridCell.Focus();
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            // Scrolling happens only when the grid has both a current item and a
                            // current column after the focus call. The outer scroll viewer is
                            // moved to offset 1 before the grid scrolls the current cell into
                            // view.
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception during focusing or scrolling is shown as an error message rather
                // than passed on to the caller.
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This method will clear the data in childwindow
        /// </summary>
        private void ClearBarcodePropertiesPanel()
        {
            // The entry record is replaced by a new object, not reset field by field. This leaves
            // the line just copied into the body untouched. The panel's DataContext is then
            // rebound so its bindings point at the new record instead of the old one.
            _viewModel._barcodePrpertiesData = new PurchaseVouchersBodyData(_viewModel);
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
        }

        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// This method is used for retrieving data by enter key.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShortDescKeyEnter(object sender, KeyEventArgs e)
        {
            // Only the Return key acts. Whatever focus the product-adding step sets, the received
            // quantity box takes focus last, because this call runs after it.
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
                txtRecdQty.Focus();
            }
        }

        /// <summary>
        /// This method is used to add product to body by entering barcode.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            // A product with a positive Id is required. Otherwise the user is told to enter one
            // and focus goes back to the product combo.
            if (_viewModel._barcodePrpertiesData.Product != null && _viewModel._barcodePrpertiesData.Product.Id > 0)
            {
                // With the SM option on, the barcode rows for this product in the header's storage
                // bin are fetched and parsed into XML elements. When the option is off, or no rows
                // come back, the view model adds the product to the grid directly.
                if (LoginUserOptions.EnableSM)
                {

                    string resultList = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._barcodePrpertiesData.Product.Id, _viewModel._headerData.StorageBin.Id);
                    List<XElement> resultXEleList = abh.GetXelementListByGivenString(resultList);

                    if (resultXEleList != null && resultXEleList.Count > 0)
                    {
                        // With the scan-add option on, a single row fills the entry panel at once
                        // and only several rows need a choice. With it off, the pop-up appears
                        // even for one row. The panel is filled only when the user confirms the
                        // pop-up with OK.
                        if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                        {

                            if (resultXEleList.Count == 1)
                            {
                                FillBarcodePropertiesPanelData(resultXEleList[0]);
                            }
                            else
                            {
                                DuplicateBarcodePopUpUC dbarocdeUC = new DuplicateBarcodePopUpUC(resultXEleList, _fmData.MenuItemId);
                                if (dbarocdeUC.cwin.OKClicked) { FillBarcodePropertiesPanelData(dbarocdeUC.xEle); }
                            }
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC dbarocdeUC = new DuplicateBarcodePopUpUC(resultXEleList, _fmData.MenuItemId);
                            if (dbarocdeUC.cwin.OKClicked) { FillBarcodePropertiesPanelData(dbarocdeUC.xEle); }
                        }

                    }
                    else _viewModel.AddProductDatatoDataGrid();

                }
                else
                    _viewModel.AddProductDatatoDataGrid();
                // After either path, focus moves to the serial number box so the next scan can be
                // typed.
                txtSerialNo.Focus();

            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Info, "Please enter the Product.");
                comboWSProduct.Focus();
            }

        }

        /// <summary>
        /// This Method will Clear Calucation Values in ChildWindow
        /// </summary>
        private void ClearCaluculationValues()
        {
            // Resets the entry record in place, so existing bindings to it stay valid. The expiry
            // date is set to a fixed early date instead of left at its default. Fields not listed
            // here, such as Unit, MarginPercentage, Color or Size, keep their current values.
            _viewModel._barcodePrpertiesData.Code = string.Empty;
            _viewModel._barcodePrpertiesData.PartNo2 = string.Empty;
            // Product becomes null here, so the checks on it test for null before reading its Id.
            _viewModel._barcodePrpertiesData.Product = null;
            _viewModel._barcodePrpertiesData.HSN = string.Empty;
            _viewModel._barcodePrpertiesData.ExpiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
            _viewModel._barcodePrpertiesData.LineInfo = string.Empty;
            _viewModel._barcodePrpertiesData.Rate = 0;
            _viewModel._barcodePrpertiesData.MRP = 0;
            _viewModel._barcodePrpertiesData.SaleDiscPercentage = 0;
            _viewModel._barcodePrpertiesData.SalesRate = 0;
            _viewModel._barcodePrpertiesData.Qty = 0;
            _viewModel._barcodePrpertiesData.FreeQty = 0;
            _viewModel._barcodePrpertiesData.AssVal = 0;
            _viewModel._barcodePrpertiesData.STRate = 0;
            _viewModel._barcodePrpertiesData.ST = 0;
            _viewModel._barcodePrpertiesData.VATRate = 0;
            _viewModel._barcodePrpertiesData.VAT = 0;
            _viewModel._barcodePrpertiesData.CSTRate = 0;
            _viewModel._barcodePrpertiesData.CST = 0;
            _viewModel._barcodePrpertiesData.Net = 0;
            _viewModel._barcodePrpertiesData.Remarks = string.Empty;
            _viewModel._barcodePrpertiesData.Balance = 0;
            _viewModel._barcodePrpertiesData.CessRate = 0;
            _viewModel._barcodePrpertiesData.Cess = 0;
        }

        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Typed text in the product combo is handled by the control helper, which uses the product
        /// master type and the view model's product list.
        /// </summary>
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.WSProductList, LandevelEnums.MasterType.Product, 0);
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return in the barcode box starts the lookup. Other keys pass through
            // untouched.
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();  
            }
        }


        /// <summary>
        /// This method is for retieving data from barcodevalidation SP.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            // The serial number text, the header storage bin, several controls and the
            // configuration list go to the barcode helper. It returns a string, which is parsed
            // into XML rows. A null or empty row list changes nothing here and shows no message.
            string resultList = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(txtSerialNo.Text.ToString(), _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
            List<XElement> resultXEleList = abh.GetXelementListByGivenString(resultList);

            if (resultXEleList != null && resultXEleList.Count > 0)
            {
                // The single-row and several-row choice follows the same rules as the product
                // path. Focus moves to the received quantity box only when a row was actually
                // filled into the panel.
                if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {
                   
                    if (resultXEleList.Count == 1)
                    {
                        FillBarcodePropertiesPanelData(resultXEleList[0]);
                        txtRecdQty.Focus();
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC dbarocdeUC = new DuplicateBarcodePopUpUC(resultXEleList, _fmData.MenuItemId);
                        if (dbarocdeUC.cwin.OKClicked) {
                            FillBarcodePropertiesPanelData(dbarocdeUC.xEle);
                            txtRecdQty.Focus();
                        }
                    }

                }
                else
                {
                    DuplicateBarcodePopUpUC dbarocdeUC = new DuplicateBarcodePopUpUC(resultXEleList, _fmData.MenuItemId);
                    if (dbarocdeUC.cwin.OKClicked) {
                        FillBarcodePropertiesPanelData(dbarocdeUC.xEle); 
                        txtRecdQty.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// This method will fill the Barcode properties panel while Add
        /// </summary>
        /// <param name="mstXEle"></param>
        private void FillBarcodePropertiesPanelData(XElement mstXEle)
        {
            // A null element is ignored. Each attribute is applied only when present, so missing
            // ones leave the entry record's earlier values in place. Master ids are turned into
            // master objects through the lookup helper. Numeric and date attributes go through
            // Convert, which throws on text it cannot parse.
            if (mstXEle != null)
            {
                if (mstXEle.Attribute("ProductId") != null)
                    _viewModel._barcodePrpertiesData.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("ProductId").Value);
                if (mstXEle.Attribute("ProductId") != null)
                    _viewModel._barcodePrpertiesData.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("ProductId").Value);
                if (mstXEle.Attribute("UnitId") != null)
                    _viewModel._barcodePrpertiesData.Unit = lh.GetCommonMstData(mstXEle.Attribute("UnitId").Value);
                if (mstXEle.Attribute("IsSerialNoProduct") != null)
                    _viewModel._barcodePrpertiesData.IsSerialNoProduct = Convert.ToInt32(mstXEle.Attribute("IsSerialNoProduct").Value);
                if (mstXEle.Attribute("ProductHSN") != null)
                    _viewModel._barcodePrpertiesData.HSN = mstXEle.Attribute("ProductHSN").Value;
                if (mstXEle.Attribute("ColorId") != null)
                    _viewModel._barcodePrpertiesData.Color = lh.GetCommonMstData(mstXEle.Attribute("ColorId").Value);
                if (mstXEle.Attribute("SizeId") != null)
                    _viewModel._barcodePrpertiesData.Size = lh.GetCommonMstData(mstXEle.Attribute("SizeId").Value);
                if (mstXEle.Attribute("BrandId") != null)
                    _viewModel._barcodePrpertiesData.Brand = lh.GetCommonMstData(mstXEle.Attribute("BrandId").Value);
                if (mstXEle.Attribute("CategoryId") != null)
                    _viewModel._barcodePrpertiesData.Category = lh.GetCommonMstData(mstXEle.Attribute("CategoryId").Value);
                if (mstXEle.Attribute("SubCategoryId") != null)
                    _viewModel._barcodePrpertiesData.SubCategory = lh.GetCommonMstData(mstXEle.Attribute("SubCategoryId").Value);
                if (mstXEle.Attribute("ConsignmentNo") != null)
                    _viewModel._barcodePrpertiesData.ConsignmentNo = mstXEle.Attribute("ConsignmentNo").Value;
                if (mstXEle.Attribute("PartNo2") != null)
                    _viewModel._barcodePrpertiesData.PartNo2 = mstXEle.Attribute("PartNo2").Value;
                // The quantity is set to 1 whatever the row contains, so each scan starts as one
                // received unit.
                _viewModel._barcodePrpertiesData.Qty = 1;
                if (mstXEle.Attribute("Rate") != null)
                    _viewModel._barcodePrpertiesData.Rate = Convert.ToDecimal(mstXEle.Attribute("Rate").Value);
                if (mstXEle.Attribute("Barcode") != null)
                    _viewModel._barcodePrpertiesData.LineInfo = mstXEle.Attribute("Barcode").Value;
                if (mstXEle.Attribute("AddlCommissionRate") != null)
                    _viewModel._barcodePrpertiesData.AddlCommissionRate = Convert.ToDecimal(mstXEle.Attribute("AddlCommissionRate").Value);
                if (mstXEle.Attribute("MRP") != null)
          {
                    _viewModel._barcodePrpertiesData.MRP = Convert.ToDecimal(mstXEle.Attribute("MRP").Value);
                }
                if (mstXEle.Attribute("RatioWithVAT") != null)
                    _viewModel._barcodePrpertiesData.RatioWithVAT = Convert.ToDecimal(mstXEle.Attribute("RatioWithVAT").Value);
                if (mstXEle.Attribute("RatioWithoutVAT") != null)
                    _viewModel._barcodePrpertiesData.RatioWithoutVAT = Convert.ToDecimal(mstXEle.Attribute("RatioWithoutVAT").Value);
                if (mstXEle.Attribute("SalesRate") != null)
                {
                    _viewModel._barcodePrpertiesData.SalesRate = Convert.ToDecimal(mstXEle.Attribute("SalesRate").Value);
                }
                if (mstXEle.Attribute("ExpiryDate") != null)
                {
                    _viewModel._barcodePrpertiesData.ExpiryDate = Convert.ToDateTime(mstXEle.Attribute("ExpiryDate").Value);
                }
                if (mstXEle.Attribute("RackId") != null)
                    _viewModel._barcodePrpertiesData.Rack = lh.GetCommonMstData(mstXEle.Attribute("RackId").Value);
                if (mstXEle.Attribute("StyleNo") != null)
                    _viewModel._barcodePrpertiesData.StyleNo = mstXEle.Attribute("StyleNo").Value;
                if (mstXEle.Attribute("UPLUG") != null)
                    _viewModel._barcodePrpertiesData.UPLUG = Convert.ToInt32(mstXEle.Attribute("UPLUG").Value);
                // Tax rates are set last, after product, unit, rates and MRP have been filled, so
                // they are worked out from the completed record.
                _viewModel._barcodePrpertiesData.SetTaxRates();
            }
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The combo helper handles the key first. Then the Enter handling runs on the same
            // event, so pressing Return in the product combo also adds the chosen product.
            ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.WSProductList, LandevelEnums.MasterType.Product, 0);

            ShortDescKeyEnter(sender, e);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// This method is used for PreviewingTextInput in PLUCode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPLUCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true blocks the typed character. The validation returns true when
            // the text already has 8 or more characters and nothing is selected, so the code
            // cannot grow past 8 characters.
            e.Handled = ValidationOnPLUCode(sender as CustomTextBox);
        }

        /// <summary>
        /// This method is used on validation on plu code.
        /// </summary>
        /// <param name="txtbx"></param>
        /// <returns></returns>
        public bool ValidationOnPLUCode(CustomTextBox txtbx)
        {
            // "1234567" (7 characters) accepts another character, while "12345678" with no
            // selection rejects one. With part of the text selected, typing is allowed and
            // replaces the selection. A sender that is not a CustomTextBox is treated as blocked.
            if (txtbx != null)
            {
                if (txtbx.Text.Length < 8) return false;
                if (txtbx.SelectedText.Length != 0) return false;
            }
            return true;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the row number cell switches the grid to whole-row selection and selects
            // the item under the current cell.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
        }

        /// <summary>
        /// This method is for setting color to the lastvoucher using last vouchers.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            // The last voucher's series and number are joined into the header's LastVNo. That
            // value is then passed, with 0, to the voucher series display helper.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The current attachment data is handed to the helper, and whatever it returns becomes
            // the view model's attachment data.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }
        
        
    }
}
