/*
 * Handles keyboard, grid and button events for a retail point-of-sale screen. It adds products to
 * the sale body from the item combo or from a splittable barcode, loads customer details from a
 * loyalty card, and deletes rows or changes a row's sale rate from the grid menu. It also routes
 * toolbar buttons to save, tender, print, edit and other processes. All of these share
 * `_viewModel`: `_headerData` holds the current selection (branch, location, storage bin, item,
 * customer), `_bodyDataSource` holds the sale lines, and `_summaryData` holds totals and payment
 * values. Most paths that change the body end with `UpdateSummaryData` so the totals follow.
 * Saving picks a new save, an import save or an update from `editMode` and the `Import` flag, and
 * clears the screen only when that path returns a positive result.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccRetailPOSUC.xaml
    /// </summary>
    public partial class AccRetailPOSUC : UserControl
    {
        /// <summary>
        /// Return or Tab commits the item chosen in the combo. With EnableSM on, the item's
        /// base-unit record decides the route: if the barcode validator accepts its
        /// IsSerialNoProduct value, the item goes through the barcode helper and `BarcodeScaning`;
        /// otherwise it goes through `ProductAddToBody`. With EnableSM on and no item selected
        /// (null or Id 0) nothing happens. With EnableSM off, `ProductAddToBody` is called directly
        /// and does its own checks.
        /// </summary>
        private void comboItems_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (LoginUserOptions.EnableSM)
                {
                    if (_viewModel._headerData.Items != null && _viewModel._headerData.Items.Id > 0)
                    {
                        // The base-unit record is read by the item's Id; its IsSerialNoProduct
                        // value is the barcode type that the validator checks below.
                        MstBaseUnitData baseunitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Items.Id);
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseunitdata.IsSerialNoProduct))
                        {
                            string result = abh.ProductDataAddedtoBody(_viewModel._headerData.Items, _viewModel._headerData.StorageBin, comboItems, comboBranch);
                            BarcodeScaning(result);
                        }
                        else
                        {
                            ProductAddToBody(_viewModel._headerData.Items, e);
                        }
                    }
                }
                else
                {
                    ProductAddToBody(_viewModel._headerData.Items, e);
                }
            }
        }

        /// <summary>
        /// Adds one unit of Product to the sale body, or raises the quantity of an existing line
        /// for the same product in its base unit. Branch and storage bin must be set in the header.
        /// The order of steps is: optional scheme dialog, free-product scheme check, weighing-scale
        /// prompt, balance lookup, discount and combo schemes, then summary update, row focus and
        /// clearing of the item selection.
        /// </summary>
        private void ProductAddToBody(CommonMstData Product, KeyEventArgs e)
        {

            // When schemes are enabled and branch and product are chosen, quantity-based and
            // value-based schemes for the product are looked up. The dialog is shown only if at
            // least one scheme exists, and it runs before the product reaches the body.
            if (LoginUserOptions.EnableSchemes)
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && Product != null && Product.Id > 0)
                {
                    List<string> schemeTypes = new List<string>();
                    schemeTypes.Add("QtyBased");
                    schemeTypes.Add("ValueBased");
                    AvailableSchemesonProductUC asuc = new AvailableSchemesonProductUC(_viewModel._headerData.Branch.Id, _viewModel._headerData.Date, Product, schemeTypes);
                    if (asuc._availableSchemesDataSource != null && asuc._availableSchemesDataSource.Count > 0)
                    {
                        asuc.cwin.ShowDialog();
                    }
                }
            }

            // Product, branch and storage bin must all have an Id above zero; otherwise nothing is
            // added and the item selection stays as it is.
            if (((Product != null && Product.Id > 0)) && (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0) && (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0))
            {
                // index starts at 0 and is set to the position of the affected row. If no row is
                // touched (the scheme check returned false), the focus calls below use row 0.
                int index = 0;
                // This new line is prepared up front but is added to the body only in the branch
                // for a product not yet present.
                AccountingPOSBodyDataNew bodydata = new AccountingPOSBodyDataNew(_viewModel);
                bodydata.Product = Product;
                if (Product != null)
                {
                    if (Product.Id > 0)
                    {
                        MstBaseUnitData mstbaseunitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);
                        List<AccountingPOSBodyDataNew> LstBd = new List<AccountingPOSBodyDataNew>();
                        // A line matches when its product Id equals this product's Id and its Unit
                        // Id equals the product's base unit Id. A line for the same product in
                        // another unit does not match, so a new row is created instead.
                        LstBd = (from x in _viewModel._bodyDataSource where ((x.Product.Id.Equals(Product.Id)) && ((x.Unit.Id).Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id).BaseUnit.Id))) select x).ToList();
                        if (LstBd != null && LstBd.Count > 0)
                        {
                            bool FreePdtFound = false;
                            ////QtyFlow for Free Products

                            string str = string.Empty;
                            // For an existing line, the free-product scheme check runs for a
                            // quantity of 1 on the first match; if it returns false the line is
                            // left unchanged. str receives scheme text that is later stored in
                            // Narration5 when product-wise schemes are on.
                            if (ApplySchemesAndOffersForFreeProducts(LstBd[0].Product.Id, 1, out FreePdtFound, _viewModel._headerData.Barcode, out str))
                            {
                                if (FreePdtFound)
                                {
                                    if (freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                    {
                                        _viewModel._bodyDataSource[index].GivenFreeQty = freePrUC._giftData.Qty;
                                        FillingFreeProductsDataToBody();
                                    }
                                }

                                if (LoginUserOptions.EnableSM)
                                {
                                    if (mstbaseunitdata != null)
                                    {
                                        // For weighing-scale products the weight window asks for
                                        // the weighed quantity. On OK that quantity is added to
                                        // the line, and issplittable stops the default increment
                                        // below. On cancel the product and the header item
                                        // selection are cleared, and the default increment of 1
                                        // still applies.
                                        if (mstbaseunitdata.IsSerialNoProduct.Equals((long)BarcodeTypeId.InovaWeightingScaleBarcode))
                                        {
                                            SMProductWeightWindow SMPWWin = new SMProductWeightWindow(Product.Name);
                                            if (SMPWWin._cwin.OKClicked)
                                            {
                                                issplittable = true;
                                                LstBd[0].Qty = (LstBd[0].Qty + SMPWWin.data.Qty);
                                            }
                                            else
                                            {
                                                Product.Name = string.Empty;
                                                Product = null;
                                                _viewModel._headerData.ShortDesc = null;
                                                _viewModel._headerData.Items = null;
                                            }
                                        }
                                    }
                                }

                                // issplittable is a field shared with the weight step above.
                                // Example: an existing Qty of 2 becomes 3 with no scale, or 2.75
                                // with a scaled weight of 0.75. It is reset to false further down
                                // so the next add starts without it.
                                if (!issplittable)
                                    LstBd[0].Qty = (LstBd[0].Qty + 1);

                                // index now points at the matched row, so the discount, combo
                                // schemes and focus calls work on that row.
                                index = _viewModel._bodyDataSource.IndexOf(LstBd[0]);
                                _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                // Stock balance is re-read for the header branch, location and
                                // bin. When the bin equals EditBinId, the line's PendingRaisedQty
                                // is added to that balance.
                                LstBd[0].Balance = LstBd[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                    _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, LstBd[0].Product);
                                if (_viewModel._headerData.StorageBin.Id.Equals(_viewModel._headerData.EditBinId))
                                    LstBd[0].Balance = LstBd[0].Balance + LstBd[0].PendingRaisedQty;
                                // The header mirrors the affected line's rate, net and product so
                                // they can be shown for the last item entered.
                                _viewModel._headerData.ProductRate = LstBd[0].Rate;
                                _viewModel._headerData.ProductNet = LstBd[0].Net;
                                _viewModel._headerData.Product = LstBd[0].Product;
                                issplittable = false;

                                // Discount and combo schemes are applied again to the changed row,
                                // because its quantity has changed.
                                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                {
                                    ApplyDiscSchemes(_viewModel._bodyDataSource[index]);
                                    ApplyComboSchemes(_viewModel._bodyDataSource[index]);
                                }

                                if (LoginUserOptions.EnableProductWiseSchemes)
                                {
                                    if(!string.IsNullOrEmpty(str))
                                        _viewModel._bodyDataSource[index].Narration5 = str;
                                }
                            }
                        }
                        else
                        {
                            // Product not yet in the body: the same free-product check runs for a
                            // quantity of 1, and if it returns false no line is added.
                            bool FreePdtFound = false;
                            ////QtyFlow for Free Products
                            string str = string.Empty;
                            if (ApplySchemesAndOffersForFreeProducts(Product.Id, 1, out FreePdtFound, _viewModel._headerData.Barcode,out str))
                            {
                                if (LoginUserOptions.EnableSM)
                                {
                                    if (mstbaseunitdata != null)
                                    {
                                        if (mstbaseunitdata.IsSerialNoProduct.Equals((long)BarcodeTypeId.InovaWeightingScaleBarcode))
                                        {
                                            SMProductWeightWindow SMPWWin = new SMProductWeightWindow(Product.Name);
                                            if (SMPWWin._cwin.OKClicked)
                                            {
                                                // On OK the weighed quantity replaces the new line's
                                                // default quantity.
                                                bodydata.Qty = SMPWWin.data.Qty;
                                            }
                                            else
                                            {
                                                Product.Name = string.Empty;
                                                Product = null;
                                                _viewModel._headerData.ShortDesc = null;
                                                _viewModel._headerData.Items = null;
                                            }
                                        }
                                    }
                                }

                                // The line takes the header's sales account and is appended before
                                // the balance lookup, so index is its position at the end of the
                                // list.
                                bodydata.SalesAccount = _viewModel._headerData.SalesAccount;
                                _viewModel._bodyDataSource.Add(bodydata);
                                index = _viewModel._bodyDataSource.IndexOf(bodydata);
                                _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                bodydata.Balance = bodydata.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodydata.Product);
                                _viewModel._headerData.ProductRate = bodydata.Rate;
                                _viewModel._headerData.ProductNet = bodydata.Net;
                                _viewModel._headerData.Product = bodydata.Product;

                                // Free products are filled only after the main line is in the
                                // body, and only when the gift dialog produced gift rows.
                                if (FreePdtFound)
                                {
                                    if (freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                    {
                                        FillingFreeProductsDataToBody();
                                    }
                                }

                                if (LoginUserOptions.EnableProductWiseSchemes)
                                {
                                    if (!string.IsNullOrEmpty(str))
                                        bodydata.Narration5 = str;
                                }

                                ApplyDiscSchemes(bodydata);
                                ApplyComboSchemes(bodydata);

                                // Totals are refreshed here for the new line and again after the
                                // branch below.
                                _viewModel.UpdateSummaryData();
                            }
                        }
                    }
                }
                // Runs on every path that passed the guard, including when the scheme check
                // rejected the product. Totals, row focus and the cleared selection therefore
                // happen in every such case.
                _viewModel.UpdateSummaryData();
                GetBorderRowFocus(index);
                ShowingFocusOnRecentlyAddedProduct(index);
                // Only the local parameter is replaced. The on-screen selection is cleared through
                // ShortDesc and Items on the header.
                Product = null;
                Product = new CommonMstData();
                _viewModel._headerData.ShortDesc = null;
                _viewModel._headerData.Items = null;
            }
        }

        /// <summary>
        /// Return or Tab submits a splittable barcode. Both the barcode text and a branch with an
        /// Id above zero are needed; otherwise an error message is shown.
        /// </summary>
        private void txtSplitableBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.SplitableBarcode) && (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0))
                {
                    GetDataForSplitableBarcodes();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Branch && Barcode is Required.");
                }
            }
        }

        /// <summary>
        /// Loads the splittable-barcode configurations and lets the helper split the typed text
        /// into XML that carries an SKU and a quantity. It then looks the SKU up with a stored
        /// procedure and passes the first returned product row, with that quantity, to
        /// `FillingValuesOfTheEnteredBarcodeByScan`.
        /// </summary>
        private void GetDataForSplitableBarcodes()
        {
            string result=string.Empty;
            sbConfigList = new SMTransactionHelper().GetSMSplitableBarcodeConfigurationDataListBaseOnLength();
            if (sbConfigList != null && sbConfigList.Count > 0)
            {
                result = new SMTransactionHelper().SetSMSplitableBarcodeConfigurationXElementForQty(sbConfigList, txtSplitableBarcode.Text);
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xel = XElement.Parse(result);
                    if (xel != null && xel.HasElements)
                    {
                        string sku = string.Empty;
                        decimal qty = new decimal();
                        // With several child elements, the last SKU and Qty attributes seen win,
                        // and an element without one of them keeps the earlier value. qty stays 0
                        // if no Qty attribute exists.
                        foreach (XElement xele in xel.Elements())
                        {
                            if (xele.Attribute("SKU") != null) sku = xele.Attribute("SKU").Value;
                            // Convert.ToDecimal parses with the current culture and throws
                            // FormatException on text that is not a number.
                            if (xele.Attribute("Qty") != null) qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        }
                        if (!string.IsNullOrEmpty(sku))
                        {
                            // The lookup request is an RMA root holding one RMAData element whose
                            // BarcodeString attribute is the SKU.
                            XElement xele = new XElement("RMA", new XElement("RMAData",new XAttribute("BarcodeString", sku)));
                            string masterResult = dch.GetResultFromDataBase(SPName.Usp_GetProductDetailsByGivenBarcodeNew.ToString(), xele, TransType.UspGetSalesReturnDetailsByPassingBillNoAndAccCode.ToString());
                            if (!string.IsNullOrEmpty(masterResult))
                            {
                                List<XElement> xelist = abh.GetXelementListByGivenString(masterResult);
                                int index = 0;
                                // The product is filled only when EnableSM is on; with it off, a
                                // barcode that is found adds nothing.
                                if (LoginUserOptions.EnableSM)
                                {
                                    FillingValuesOfTheEnteredBarcodeByScan(xelist[0], ref index, qty, true);
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Barcode does not exist.");
                            }
                        }
                    }
                }
            }
            // Runs on every path, including when no configuration exists, so the field is cleared
            // and focused for the next scan.
            _viewModel._headerData.SplitableBarcode = string.Empty;
            txtSplitableBarcode.Focus();
        }

        private void txtLCardNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers the lookup; Tab moves on without loading card data.
            if (e.Key == Key.Return)
                GetCustomerLoyalityPointsAndCustomerInfoNew();
        }

        /// <summary>
        /// Earlier loyalty and contact values are cleared first, so a card with no data leaves
        /// nothing stale. An empty card number only clears and shows no message. Otherwise the card
        /// is queried, and each returned element is applied with mode false, which keeps the card
        /// number typed by the user.
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            ClearValuesOfLoyalityPoints();
            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                XElement xele = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));
                string result = dch.GetResultFromDataBase(SPName.Usp_GetLoyalityPointsForAGivenCardNo.ToString(), xele, TransType.GetLoyalityPointsForAGivenCardNo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xel = XElement.Parse(result);
                    // When several elements come back, each one overwrites the fields set by the
                    // one before, so the last element wins.
                    foreach (XElement xe in xel.Elements())
                    {
                        LoyaltyPoints(xe, false);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error,"Ther is no data for given card.",true);
                }
            }
        }

        /// <summary>
        /// Fills party, loyalty points and contact details from one loyalty XML element. MstId and
        /// AvailablePoints are read without a null check, so an element lacking them throws
        /// NullReferenceException. The other attributes are optional and leave the current header
        /// value when absent. mode true also copies CardNo. Redeemed points and redeemed value are
        /// reset to 0 on every call.
        /// </summary>
        public void LoyaltyPoints(XElement xele, bool mode)
        {
            CommonMstData mstdata = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value);
            // The party is read by master Id and then matched against PartyList by the helper.
            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(mstdata, _viewModel.PartyList);
            _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute("AvailablePoints").Value);
            _viewModel._summaryData.RedimLoyalityPoints = 0;
            _viewModel._summaryData.RedimValue = 0;
            if (xele.Attribute("CustomerName") != null) _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;
            if (mode)
            {
                if(xele.Attribute("CardNo")!=null) _viewModel._headerData.CardNo = xele.Attribute("CardNo").Value;
            }
            if (xele.Attribute("MobileNo") != null) _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
            if (xele.Attribute("Address1") != null) _viewModel._headerData.Address1 = xele.Attribute("Address1").Value;
            if (xele.Attribute("Address2") != null) _viewModel._headerData.Address2 = xele.Attribute("Address2").Value;
            if (xele.Attribute("Address3") != null) _viewModel._headerData.Address3 = xele.Attribute("Address3").Value;
            if (xele.Attribute("Email") != null) _viewModel._headerData.Email = xele.Attribute("Email").Value;
            if (xele.Attribute("RefBillNo") != null) _viewModel._headerData.RefBillNo = xele.Attribute("RefBillNo").Value;

            // The address lines are copied into the Broker, Waybill and Vehicle header fields.
            // These therefore hold whatever address values the header has at this point.
            _viewModel._headerData.Broker = _viewModel._headerData.Address1;
            _viewModel._headerData.Waybill = _viewModel._headerData.Address2;
            _viewModel._headerData.Vehicle = _viewModel._headerData.Address3;
        }

        /// <summary>
        /// Resets points, redemption values and contact fields; Party and CardNo are left
        /// unchanged.
        /// </summary>
        private void ClearValuesOfLoyalityPoints()
        {
            _viewModel._summaryData.AvailableLoyalityPoints = 0;
            _viewModel._summaryData.RedimLoyalityPoints = 0;
            _viewModel._summaryData.RedimValue = 0;
            _viewModel._headerData.MobileNo = string.Empty;
            _viewModel._headerData.Customer = string.Empty;
            _viewModel._headerData.Address1 = string.Empty;
            _viewModel._headerData.Address2 = string.Empty;
            _viewModel._headerData.Address3 = string.Empty;
            _viewModel._headerData.Email = string.Empty;
            _viewModel._headerData.RefBillNo = string.Empty;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based numbers: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Deletes the current grid row after the user confirms. A row with RefProductRNo above
        /// zero is a scheme free product and is refused here. For a main row, the rows whose
        /// RefProductRNo equals its 1-based position are removed with it. Example: deleting the
        /// third row also removes rows with RefProductRNo 3.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            Object currentcell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                // When there is no current cell item or it is not a body line, data is null and
                // nothing is deleted.
                AccountingPOSBodyDataNew data = dgBody.CurrentCell.Item as AccountingPOSBodyDataNew;
                if (data != null)
                {
                    if (data.RefProductRNo > 0)
                    {
                        msh.MessageBox(MessageType.Error, "This is a free product on scheme.So please delete it from scheme window. ", true);
                    }
                    else
                    {
                        bool result = msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", true);
                        if (result)
                        {
                            // The related rows are collected with ToList before any removal, so
                            // the position used in the match is the row's position before
                            // deletion.
                            List<AccountingPOSBodyDataNew> relList = (from x in _viewModel._bodyDataSource
                                                                      where x.RefProductRNo.Equals(_viewModel._bodyDataSource.IndexOf(data) + 1)
                                                                      select x).ToList();
                            if (relList != null && relList.Count > 0)
                            {
                                foreach (AccountingPOSBodyDataNew relData in relList)
                                {
                                    _viewModel._bodyDataSource.Remove(relData);
                                }
                            }
                            _viewModel._bodyDataSource.Remove(data);
                            // Row headers are renumbered for the new count. The removed row is
                            // then kept in beforeEditingList, and totals, the duplicate-product
                            // check and the discount rate are recalculated.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.beforeEditingList.Add(data);
                            msh.MessageBox(MessageType.Error, "Row deleted successfully");
                            _viewModel.UpdateSummaryData();
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                        }
                    }
                }
            }
            // The selection unit is reset on every call, including when nothing was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Works only when GenerateOTPForSaleRateChange is on. The old rate and product name are
        /// placed in the header for the rate dialog. The line's rate takes the header's NewSaleRate
        /// only when the dialog returns OK and the OTP is valid. Totals are refreshed whenever the
        /// user confirmed, even if the dialog was cancelled. Any exception is caught and ignored,
        /// so a failure leaves the rate unchanged with no message.
        /// </summary>
        private void miUpdateSaleRate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               
                if (LoginUserOptions.GenerateOTPForSaleRateChange)
                {
                    Object currentcell = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 0)
                    {
                        AccountingPOSBodyDataNew data = dgBody.CurrentCell.Item as AccountingPOSBodyDataNew;
                        if (data != null)
                        {
                            bool result = msh.MessageBox(MessageType.Error, "Are you sure, want to change the sales rate?", "Yes", "No");
                            if (result)
                            { 
                                _viewModel._headerData.OldSaleRate = data.Rate;
                                _viewModel._headerData.ProductName = data.Product.Name;
                                SalesRateUpdationUC salesRateUpdationUC = new SalesRateUpdationUC(_fmData, _viewModel._headerData, _viewModel._summaryData, 1);
                                salesRateUpdationUC.txtNewRate.Focus();
                                salesRateUpdationUC.txtNewRate.SelectAll();
                                salesRateUpdationUC.cwin.ShowDialog();
                                if (salesRateUpdationUC.cwin.OKClicked)
                                {
                                    if (salesRateUpdationUC.isValidOTP)
                                    {
                                        data.Rate = _viewModel._headerData.NewSaleRate;
                                        msh.MessageBox(MessageType.Error, "Sales rate updated successfully.");
                                    }
                                }
                                _viewModel.UpdateSummaryData();
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #region############################################## Click Buttons ##############################################

        private void btnTender_Click(object sender, RoutedEventArgs e)
        {
            btnTenderFunctionality();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintTransaction();
        }

        /// <summary>
        /// editDone stays true while EditTransaction runs, so another click during that call is
        /// ignored; it is set back to false afterwards.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (!editDone)
            {
                editDone = true;
                EditTransaction();
                editDone = false;
            }
        }

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            PrintDesignProcess();
        }

        private void btnReprint_Click(object sender, RoutedEventArgs e)
        {
            // reprintDone blocks a second reprint while ReprintTransaction is running.
            if (!reprintDone)
            {
                reprintDone = true;
                ReprintTransaction();
                reprintDone = false;
            }
        }

        private void btnHold_Click(object sender, RoutedEventArgs e)
        {
            btnHoldFunctionality();
        }

        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            btnExchangeFunctionality();
        }

        private void btnCreditVoucher_Click(object sender, RoutedEventArgs e)
        {
            MultpleCreditVouchersBtnClickProcess();
        }

        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            ConfigHelperForTrans cft = new ConfigHelperForTrans();
            // The helper receives the form data and this control so it can apply transaction
            // configuration for group filtering.
            cft.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // deleteDone blocks a second delete while DeleteMechanism is running.
            if (!deleteDone)
            {
                deleteDone = true;
                DeleteMechanism();
                deleteDone = false;
            }
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        private void btnMPCVNo_Click(object sender, RoutedEventArgs e)
        {
            MultipleCopyVoucherNoProcess();
        }

        private void btnChargesAndDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesandDeductionsProcess();
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation is asked only when the body has rows; an empty body refreshes at once.
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                bool result = msh.MessageBox(MessageType.Error, "Entered data will be lost.Do you want to refresh ?.", "Yes", "No");
                if (result)
                {
                    RefreshTransaction();
                }
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            btnMoreClickProcess();
        }

        private void btnCustomerInfo_Click(object sender, RoutedEventArgs e)
        {
            btnCustomerInfoFunctionality();
        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            // PendingsProcess is called with 1 for pending orders and with 2 for pending
            // deliveries.
            PendingsProcess(1);
        }

        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e)
        {
            PendingsProcess(2);
        }

        #endregion

        #region############################################## Button Functionality ##############################################

        /// <summary>
        /// Opens the cash window with the current totals and customer, and reads its result right
        /// after construction. On OK, the payment fields and customer details are copied back.
        /// Print in the cash window prints at once; otherwise the tender window opens with the
        /// coupon group Ids and prints only if it returns OK with print chosen. Focus goes back to
        /// the entry field in every case.
        /// </summary>
        private void btnTenderFunctionality()
        {
            SMPOSCashWindowUC sMPOSCashWindowUC = new SMPOSCashWindowUC(_viewModel._summaryData.Cash, _viewModel._summaryData.Card, _viewModel._summaryData.TotalValue, _viewModel._summaryData.BillValue, _viewModel._summaryData.BalanceTotal,_viewModel._headerData.Customer,_viewModel._headerData.MobileNo,_viewModel);

            if (sMPOSCashWindowUC._cwin.OKClicked)
            {
                _viewModel._summaryData.IsRefund = sMPOSCashWindowUC._cashWindowData.IsRefund;
                _viewModel._summaryData.CardChecked = sMPOSCashWindowUC._cashWindowData.CardChecked;
                _viewModel._summaryData.CreditBill = sMPOSCashWindowUC._cashWindowData.CreditBill;
                _viewModel._summaryData.Card = sMPOSCashWindowUC._cashWindowData.Card;
                _viewModel._summaryData.Cash = sMPOSCashWindowUC._cashWindowData.Cash;
                _viewModel._summaryData.Refund = sMPOSCashWindowUC._cashWindowData.Refund;
                _viewModel._headerData.Customer = sMPOSCashWindowUC._cashWindowData.Customer;
                _viewModel._headerData.MobileNo = sMPOSCashWindowUC._cashWindowData.MobileNo;
                if (sMPOSCashWindowUC._printClicked)
                {
                    PrintTransaction();
                }
                else
                {
                    List<int> mstTypeList = new List<int>();
                    mstTypeList.Add((int)MstTypeId.Coupons);

                    // The coupon group Ids limit which coupon accounts the tender window offers.
                    List<long>GroupIdList=GetCouponsParentIdList();

                    SMPOSTenderWindowUC sMPOSTenderWindowUC = new SMPOSTenderWindowUC(_viewModel, GroupIdList);
                    if (sMPOSTenderWindowUC._cwin.OKClicked)
                    {
                        if (sMPOSTenderWindowUC._printClicked)
                        {
                            PrintTransaction();
                        }
                    }
                }      
            }
            SetFocustoShortDescOrBarcode();
        }

        /// <summary>
        /// Focus goes to the first visible entry field, in this order: barcode, item combo,
        /// splittable barcode. If none is visible, focus does not change.
        /// </summary>
        private void SetFocustoShortDescOrBarcode()
        {
            if (spBarcode.Visibility == Visibility.Visible)
            {
                txtBarcode.Focus();
            }
            else if (spItems.Visibility == Visibility.Visible)
            {
                comboItems.Focus();
            }
            else if (spSplitableBarcode.Visibility == Visibility.Visible)
            {
                txtSplitableBarcode.Focus();
            }
        }

        /// <summary>
        /// Group Ids come from the first CustomLabel inside spCouponAccount, whose GroupId is a
        /// comma-separated list; for example "12,40" gives [12, 40]. No label or an empty GroupId
        /// gives an empty list. Convert.ToInt64 throws FormatException on any part that is not a
        /// number.
        /// </summary>
        private List<long> GetCouponsParentIdList()
        {
            List<long>GroupIdList=new List<long>();
            string result = string.Empty;
            List<CustomLabel> lbl = spCouponAccount.Children.OfType<CustomLabel>().ToList();
            if (lbl != null && lbl.Count > 0) result = lbl[0].GroupId;
            if (!string.IsNullOrEmpty(result))
            {
                string[] strArr = result.Split(',');
                if (strArr != null && strArr.Count() > 0)
                {
                    foreach (string str in strArr)
                    {
                        GroupIdList.Add(Convert.ToInt64(str));
                    }
                }
            }
            return GroupIdList;
        }

        /// <summary>
        /// The pending Id is fetched for the header branch first, so Branch must not be null here.
        /// A new save or an update is chosen by editMode, and editMode is cleared only after an
        /// update succeeds. On success the screen is cleared, the last voucher number is
        /// recoloured, totals are refreshed, the barcode box gets focus if it is enabled and
        /// visible, and Cash is set to 0.
        /// </summary>
        private void Save()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            if (!editMode)
            {
                result = TransSaveProcess();
            }
            else
            {
                result = TransUpdateProcess(false);
                if (result > 0)
                {
                    editMode = false;
                }
            }
            if (result > 0)
            {
                ClearTransaction();
                SetColorToTheLastVoucherNo();
                _viewModel.UpdateSummaryData();
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                _viewModel._summaryData.Cash = 0;
            }
        }

        /// <summary>
        /// Import 0 runs a normal save. Import 1 runs the import save, but only after
        /// ImportValidation passes, and shows a success message. Any other value returns 0, so
        /// nothing is saved and Save does not clear the screen.
        /// </summary>
        private int TransSaveProcess()
        {
            int result = 0;
            if (_viewModel._summaryData.Import == 0)//Normal Save
            {
                result = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._summaryData.Import == 1)//Import
            {
                if (ImportValidation())
                {
                    result = Convert.ToInt32(ImportSaveProcess(false));
                    if (result > 0)
                    {
                        msh.MessageBox(MessageType.Error, "Transactions saved successfully.");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// On a positive result the last voucher number is recoloured and the transaction refreshed
        /// here; Save then also clears it.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int result = 0;
            result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }

        /// <summary>
        /// Checks run in this order: header, body, rate against MRP, duplicate products. The first
        /// failure shows its own message and returns false without running the later checks.
        /// </summary>
        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (ValidateMRPOnSalesRate())
                    {
                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                        {
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products.");
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Rate should be greater than or equal to MRP.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// All seven header references must be non-null and have an Id above zero. The null checks
        /// come first so the Id reads below cannot throw.
        /// </summary>
        private bool ImportHeaderValidation()
        {
            if ((_viewModel._headerData.Branch != null) &&
                (_viewModel._headerData.Location != null) &&
                (_viewModel._headerData.StorageBin != null) &&
                (_viewModel._headerData.SalesAccount != null) &&
                (_viewModel._headerData.CashAccount != null) &&
                (_viewModel._headerData.CardAccount != null) &&
                (_viewModel._headerData.ExSalesAccount != null))
            {
                if ((_viewModel._headerData.Branch.Id > 0) &&
                   (_viewModel._headerData.Location.Id > 0) &&
                   (_viewModel._headerData.StorageBin.Id > 0) &&
                   (_viewModel._headerData.SalesAccount.Id > 0) &&
                   (_viewModel._headerData.CashAccount.Id > 0) &&
                   (_viewModel._headerData.CardAccount.Id > 0) &&
                   (_viewModel._headerData.ExSalesAccount.Id > 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every body line needs a product with Id above zero, a quantity above zero and a party
        /// with Id above zero. The first line that fails returns false. An empty body also returns
        /// false. Example: lines [valid, Qty 0] give false; [valid, valid] give true.
        /// </summary>
        public bool ImportBodyValidation()
        {
            bool flag = false;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                int l = 0;
                foreach (AccountingPOSBodyDataNew acboddataNew in _viewModel._bodyDataSource)
                {
                    l += 1;
                    if (l <= _viewModel._bodyDataSource.Count)
                    {
                        if ((acboddataNew.Product != null && acboddataNew.Product.Id > 0) && (acboddataNew.Qty > 0) && (acboddataNew.Party != null) && (acboddataNew.Party.Id > 0))
                        {
                            flag = true;
                        }
                        else return false;
                    }
                }
            }
            return flag;
        }
        #endregion
    }
}
