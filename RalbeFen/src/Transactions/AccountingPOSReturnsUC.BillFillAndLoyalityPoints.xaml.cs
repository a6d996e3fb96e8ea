/*
 * Fills a point-of-sale returns screen from an earlier sales invoice and handles row edits on its
 * grid. The fill button splits the typed invoice number into series and number, builds an XML
 * filter, checks it, and runs a stored procedure. The XML result is then walked section by
 * section: header attributes go to the shared header data, product rows are rebuilt into the body
 * collection, and loyalty sections set the card number, redeemed points and redeemed value before
 * the card's details are fetched. All methods read and write the same _viewModel, and the body
 * fill reads the header's StorageBin, so it depends on the Header section having been handled
 * earlier in the same result. The fill-balance check box and the delete and edit handlers then
 * adjust rows already in the body.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for AccountingPOSReturnsUC.xaml
    /// </summary>
    public partial class AccountingPOSReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Acts only outside edit mode; in edit mode it just empties the body rows. A blank or
        /// whitespace-only invoice number does nothing and shows no message.
        /// </summary>
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            if (!editMode )
            {
                if (!string.IsNullOrEmpty(_viewModel._articlesData.InvNo.Trim()))
                {
                    // The invoice number must split into exactly two parts, series then number.
                    // Any other count leads to the 'Please Enter Valid VoucherNo' message.
                    string[] vsNoInStringArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._articlesData.InvNo);
                    if (vsNoInStringArray.Length.Equals(2))
                    {
                        // The filter is a Voucher root holding one VoucherData element. Its
                        // attributes carry the sales invoice menu item, the system sales-returns
                        // menu item, and the series and number. The same element is passed to the
                        // validity check and to the query.
                        XElement filterXEle = new XElement(LandevelEnums.VoucherType.Voucher.ToString(), new XElement(LandevelEnums.QueryDataTypeName.VoucherData.ToString()
                            , new XAttribute(LandevelEnums.AttributeName.MenuItemId.ToString(), Convert.ToInt32(LandevelEnums.MenuItemId.SalesInvoice))
                            , new XAttribute(LandevelEnums.AttributeName.SRMenuItemId.ToString(), Convert.ToInt32(LandevelEnums.MenuItemId.SYSSalesReturns))
                            , new XAttribute(LandevelEnums.AttributeName.VS.ToString(), vsNoInStringArray[0])
                            , new XAttribute(LandevelEnums.AttributeName.VN.ToString(), vsNoInStringArray[1])));

                        // When the validity check fails, this method shows nothing itself and
                        // leaves the screen unchanged.
                        if (tch.IsValidAgainstInv(filterXEle)){

                            // A null or empty result means nothing came back for this series and
                            // number, and the user is asked for a valid number.
                            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.GetVcNosNotInTIForTranIDForSRIJV.ToString(), filterXEle,
                                                      LandevelEnums.TransType.NONREQBILL.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                XElement xEle = XElement.Parse(result);
                                // A result is accepted only if its Voucher element has a Products
                                // child. Otherwise the voucher is reported as not valid, already
                                // returned or exchanged.
                                if (xEle.Element(LandevelEnums.NameOfTheTable.Voucher.ToString()).Element(LandevelEnums.NameOfTheTable.Products.ToString()) != null)
                                {
                                    // Walks every child of the root and, inside each, every
                                    // section, choosing the handler by section name. Sections with
                                    // other names are skipped, but the summary is still updated
                                    // after them.
                                    foreach (XElement dataXEle in xEle.Elements())
                                    {
                                        foreach (XElement xele in dataXEle.Elements())
                                        {
                                            if (xele.Name.ToString() == LandevelEnums.NameOfTheTable.Header.ToString())
                                            {
                                                HeaderFillingValues(xele);
                                            }
                                            else if (xele.Name.ToString() == LandevelEnums.NameOfTheTable.Products.ToString())
                                            {
                                                // IsDiscRate is true only for the duration of
                                                // GetBodyFillingValuesByBillNo and is reset to false
                                                // right after it returns.
                                                _viewModel.IsDiscRate = true;
                                                GetBodyFillingValuesByBillNo(xele);
                                                _viewModel.IsDiscRate = false;
                                            }
                                            else if (xele.Name.ToString() == LandevelEnums.NameOfTheTable.LoyalityPoints.ToString())
                                            {
                                                // Redeemed points and value are zeroed before the
                                                // card is read, so a result without redeem sections
                                                // leaves zeros rather than values from an earlier
                                                // fill. A later LoyalityRedeemValue or
                                                // LoyalityRedeemPoints section sets them again.
                                                _viewModel._summaryData.RedimLoyalityPoints = 0;
                                                _viewModel._summaryData.RedimValue = 0;
                                                LoyalityFillingValues(xele);
                                                // The card lookup uses the CardNo that
                                                // LoyalityFillingValues has just stored in the
                                                // header.
                                                GetCustomerLoyalityPointsInfo();
                                            }
                                            else if (xele.Name.ToString() == LandevelEnums.NameOfTheTable.LoyalityRedeemValue.ToString())
                                            {
                                                LoyalityRedeemValueFilling(xele);
                                            }
                                            else if (xele.Name.ToString() == LandevelEnums.NameOfTheTable.LoyalityRedeemPoints.ToString())
                                            {
                                                LoyalityRedeemPointsFilling(xele);
                                            }
                                            // Summary totals are recomputed after each section,
                                            // not once after the whole loop.
                                            _viewModel.UpdateSummaryData();
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Entered Voucher No is not valid or returned or exchanged.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Please enter valid Voucher No");
                            }                        
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Please Enter Valid VoucherNo");
                    }
                  
                }
            }
            else
            {
                // In edit mode the fill button only clears the body rows; header and summary data
                // stay as they are.
                _viewModel._bodyDataSource.Clear();
            }
        }

        /// <summary>
        /// Takes RedeemPoints from the first child element that has it, then stops. If no child has
        /// the attribute, RedimLoyalityPoints keeps its current value. Convert.ToDecimal throws on
        /// a non-numeric string.
        /// </summary>
        private void LoyalityRedeemPointsFilling(XElement xEle)
        {
            foreach (XElement ele in xEle.Elements())
            {
                if (ele.Attribute(LandevelEnums.AttributeName.RedeemPoints.ToString()) != null)
                {
                    _viewModel._summaryData.RedimLoyalityPoints = Convert.ToDecimal(ele.Attribute(LandevelEnums.AttributeName.RedeemPoints.ToString()).Value);
                    break;
                }
            }
        }

        /// <summary>
        /// Same pattern as the points reader: the first child with a Value attribute sets
        /// RedimValue, and with none the current value is kept.
        /// </summary>
        private void LoyalityRedeemValueFilling(XElement xEle)
        {
            foreach (XElement ele in xEle.Elements())
            {
                if (ele.Attribute(LandevelEnums.AttributeName.Value.ToString()) != null)
                {
                    _viewModel._summaryData.RedimValue = Convert.ToDecimal(ele.Attribute(LandevelEnums.AttributeName.Value.ToString()).Value);
                    break;
                }
            }
        }

        /// <summary>
        /// Stores the CardNo of the first child that carries one. With none, CardNo is left
        /// unchanged, and GetCustomerLoyalityPointsInfo then works from whatever it already held.
        /// </summary>
        private void LoyalityFillingValues(XElement dataXEle)
        {
            foreach (XElement ele in dataXEle.Elements())
            {
                if (ele.Attribute(LandevelEnums.AttributeName.CardNo.ToString()) != null)
                {
                    _viewModel._headerData.CardNo = ele.Attribute(LandevelEnums.AttributeName.CardNo.ToString()).Value;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies header row attributes into the shared header data. Each child element is
        /// processed in full, so with several children the last one's values win. BranchId,
        /// AccountId, ContraAccountId, LocationId, BinId, PriceListId, TaxClassId, Date, Remarks,
        /// CurrencyId, ExchangeRateTypeId and ExchangeRate are read without a null check, so every
        /// header row must carry them. The other attributes are optional, and when one is absent
        /// its field keeps its previous value.
        /// </summary>
        private void HeaderFillingValues(XElement dataXEle)
        {
            foreach (XElement xele in dataXEle.Elements())
            {
                // TransId is optional; when present it becomes MrVNo.
                if (xele.Attribute(LandevelEnums.AttributeName.TransId.ToString()) != null)
                {
                    _viewModel._headerData.MrVNo = xele.Attribute(LandevelEnums.AttributeName.TransId.ToString()).Value;
                }
                // Branch, Party and SalesAccount follow the same two-step pattern. The result of
                // GetMasterDataFromDataBaseUsingMstId is passed to ValidateWithGivenIdAndList
                // together with the view model's list for that field.
                CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute(LandevelEnums.AttributeName.BranchId.ToString()).Value);
                _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(data, _viewModel.BranchList);
                CommonMstData data1 = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute(LandevelEnums.AttributeName.AccountId.ToString()).Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(data1, _viewModel.PartyList);
                CommonMstData data2 = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute(LandevelEnums.AttributeName.ContraAccountId.ToString()).Value);
                _viewModel._headerData.SalesAccount = lh.ValidateWithGivenIdAndList(data2, _viewModel.SalesAccountList);
                // Location, bin, price list and tax class pass the id string and the matching
                // view-model list to GetCommonMstDataByGivenList.
                _viewModel._headerData.Location = lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.NameOfTheColumn.LocationId.ToString()).Value, _viewModel.LocationList);
                _viewModel._headerData.StorageBin = lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.NameOfTheColumn.BinId.ToString()).Value, _viewModel.StorageBinList);
                _viewModel._headerData.PriceList = lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.NameOfTheColumn.PriceListId.ToString()).Value, _viewModel.PriceListList);
                _viewModel._headerData.TaxClass = lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.NameOfTheColumn.TaxClassId.ToString()).Value, _viewModel.TaxClassList);
                if (xele.Attribute(LandevelEnums.AttributeName.ExecutiveId.ToString()) != null) _viewModel._headerData.Executive =
                                      lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.AttributeName.ExecutiveId.ToString()).Value, _viewModel.ExecutiveList);
                // Dates are parsed with Convert.ToDateTime and stored as short date strings, whose
                // format follows the current culture.
                _viewModel._headerData.InvDate = Convert.ToDateTime(xele.Attribute(LandevelEnums.AttributeName.Date.ToString()).Value).ToShortDateString();
                if (xele.Attribute(LandevelEnums.NameOfTheColumn.RefBillDate.ToString()) != null)
                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(xele.Attribute(LandevelEnums.NameOfTheColumn.RefBillDate.ToString()).Value).ToShortDateString();
                if (xele.Attribute(LandevelEnums.NameOfTheColumn.RefBillNo.ToString()) != null)
                    _viewModel._headerData.InvRefBillNo = xele.Attribute(LandevelEnums.NameOfTheColumn.RefBillNo.ToString()).Value;
                
                if (xele.Attribute(LandevelEnums.AttributeName.InvoiceCode.ToString()) != null)
                {
                    _viewModel._headerData.OriginalInvCode = xele.Attribute(LandevelEnums.AttributeName.InvoiceCode.ToString()).Value;
                }
                if (xele.Attribute(LandevelEnums.AttributeName.InvoiceNumber.ToString()) != null)
                {
                    _viewModel._headerData.OriginalInvNo = xele.Attribute(LandevelEnums.AttributeName.InvoiceNumber.ToString()).Value;
                }
                // SHEdCessAccountId, when present, sets the discount structure, chosen from
                // DiscStructureList.
                if (xele.Attribute(LandevelEnums.NameOfTheColumn.SHEdCessAccountId.ToString()) != null) _viewModel._headerData.DiscStructure = lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.NameOfTheColumn.SHEdCessAccountId.ToString()).Value,
                                       _viewModel.DiscStructureList);
                _viewModel._headerData.Remarks = xele.Attribute(LandevelEnums.NameOfTheColumn.Remarks.ToString()).Value;
                
                if (xele.Attribute(LandevelEnums.AttributeName.ProjectId.ToString()) != null) _viewModel._headerData.Scheme = lh.GetCommonMstDataByGivenList(xele.Attribute(LandevelEnums.AttributeName.ProjectId.ToString()).Value,
                                       _viewModel.SchemesList);
                // OrderVNoId is read as an integer flag for Inclusive: 0 gives false and any other
                // number gives true. For example, "1" becomes 1 and then true, while a non-numeric
                // value throws.
                if (xele.Attribute(LandevelEnums.AttributeName.OrderVNoId.ToString()) != null)
                {
                    _viewModel._summaryData.Inclusive = Convert.ToBoolean(Convert.ToInt32(xele.Attribute(LandevelEnums.AttributeName.OrderVNoId.ToString()).Value));
                }
                // Currency and exchange rate type use GetCommonMstData with no list, unlike the
                // fields above.
                _viewModel._headerData.Currency = lh.GetCommonMstData(xele.Attribute(LandevelEnums.AttributeName.CurrencyId.ToString()).Value);
                _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.ExchangeRateTypeId.ToString()).Value);
                _viewModel._headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.ExchangeRate.ToString()).Value);
            }
        }

        /// <summary>
        /// Rebuilds the body rows from a Products section; the body is cleared first, so each call
        /// replaces all rows. Each row's ProductId is looked up. Products whose barcode type is
        /// SerialNumber are added only when CheckBarcodeExistence returns 1, and all other products
        /// are added without that check. Quantities, rates, discounts, taxes, classification and
        /// barcode-level rates are copied onto a new AccountingPOSBodyData tied to _viewModel.
        /// </summary>
        public void GetBodyFillingValuesByBillNo(XElement dataXEle)
        {
            _viewModel._bodyDataSource.Clear();
            foreach (XElement xele in dataXEle.Elements())
            {
                // result decides admission: 1 adds the row and any other value skips it.
                int result = 0;

                CommonMstData product = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute(LandevelEnums.AttributeName.ProductId.ToString()).Value);
                // The product's base unit data supplies IsSerialNoProduct, which is compared with
                // the SerialNumber barcode type id.
                MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                if (data.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNumber)))
                {
                    result = CheckBarcodeExistence(xele);
                }
                else
                {
                    result = 1;
                }
                if (result == 1)
                {


                    // The new row holds a reference to the view model, and its properties are then
                    // set one by one in the order below.
                    AccountingPOSBodyData bData = new AccountingPOSBodyData(_viewModel);
                    bData.Product = product;
                    if (xele.Attribute(LandevelEnums.AttributeName.UnitId.ToString()) != null)
                    {
                        bData.Unit = lh.GetCommonMstData(xele.Attribute(LandevelEnums.AttributeName.UnitId.ToString()).Value);
                    }
                    // Description comes from the product looked up above, not from the row's
                    // attributes.
                    bData.Description = bData.Product.Description;

                    bData.Executive = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.ExecutiveId.ToString()).Value);
                    bData.Color = lh.GetCommonMstData(xele.Attribute(LandevelEnums.AttributeName.ColorId.ToString()).Value);
                    bData.Size = lh.GetCommonMstData(xele.Attribute(LandevelEnums.AttributeName.SizeId.ToString()).Value);

                    // If the new row already reports a positive PendingBalanceQty, Qty and
                    // QtyInBase are set from it and InvQty is not read. Otherwise InvQty comes
                    // from the Qty attribute.
                    if (bData.PendingBalanceQty > 0)
                    {
                        bData.Qty = bData.PendingBalanceQty;
                        bData.QtyInBase = bData.PendingBalanceQty;
                    }
                    else
                    {
                        bData.InvQty = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.Qty.ToString()).Value);
                    }
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.ReturnQty.ToString()) != null)
                    {
                        bData.ReturnQty = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.ReturnQty.ToString()).Value);
                    }

                    // Qty becomes the quantity still returnable, InvQty minus ReturnQty, only when
                    // fill-balance is on; otherwise it starts at 0. Example: InvQty 5, ReturnQty 2
                    // and FillBalance 1 give Qty 3, while ReturnQty 5 or FillBalance 0 give 0.
                    // This replaces any Qty set from PendingBalanceQty above.
                    if (bData.InvQty > bData.ReturnQty && _viewModel._summaryData.FillBalance == 1)
                        bData.Qty = bData.InvQty - bData.ReturnQty;
                    else
                        bData.Qty = 0;
                    
                    // CF and Rate are read without null checks, so every product row must carry
                    // them.
                    bData.CF = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.CF.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.RNo.ToString()) != null)
                    {
                        // RNo, when present, is stored as a 64-bit integer in AgainstRNo.
                        bData.AgainstRNo = Convert.ToInt64(xele.Attribute(LandevelEnums.NameOfTheColumn.RNo.ToString()).Value);
                    }
                    bData.Rate= Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.Rate.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.AttributeName.MRP.ToString()) != null) bData.MRP = Convert.ToDecimal(xele.Attribute(LandevelEnums.AttributeName.MRP.ToString()).Value);

                    bData.DiscRate = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.DiscRate.ToString()).Value);
                    // When the row has no discount rate but a positive Disc amount, the amount is
                    // spread per unit over InvQty. For example, Disc 30 on InvQty 6 gives
                    // DiscPerQty 5. The InvQty > 0 test keeps the division from dividing by zero.
                    decimal dispQty= Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.Disc.ToString()).Value);
                    if(bData.InvQty > 0)
                    {
                        if (bData.DiscRate == 0 && dispQty>0)
                            bData.DiscPerQty = dispQty / bData.InvQty;
                    }

                    if (xele.Attribute(LandevelEnums.AttributeName.ServiceTaxRate.ToString()) != null) bData.STRate = Convert.ToDecimal(xele.Attribute(LandevelEnums.AttributeName.ServiceTaxRate.ToString()).Value);
                    // VATRate and CSTRate are required attributes, while the service tax rate
                    // above is optional.
                    bData.VATRate = Convert.ToDecimal(xele.Attribute(LandevelEnums.AttributeName.VATRate.ToString()).Value);
                    bData.CSTRate = Convert.ToDecimal(xele.Attribute(LandevelEnums.AttributeName.CSTRate.ToString()).Value);
                    if (bData.InvQty > 0)
                    {
                        // AddlDuty, when present, is also divided by InvQty, into
                        // BillDiscAfterNetPerQty. For example, 12 over InvQty 4 gives 3.
                        if (xele.Attribute(LandevelEnums.AttributeName.AddlDuty.ToString()) != null) bData.BillDiscAfterNetPerQty = Convert.ToDecimal(xele.Attribute(LandevelEnums.AttributeName.AddlDuty.ToString()).Value) / bData.InvQty;
                    }

                    // The barcode comes from the LineInfo attribute, the same attribute
                    // CheckBarcodeExistence sends in its query.
                    bData.Barcode = xele.Attribute(LandevelEnums.AttributeName.LineInfo.ToString()).Value;
                    // Brand, Category and SubCategory are taken from the AreaId, BeatId and
                    // RouteId columns, which are read without null checks.
                    bData.Brand = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.AreaId.ToString()).Value);
                    bData.Category = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.BeatId.ToString()).Value);
                    bData.SubCategory = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.RouteId.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.TypeId.ToString()) != null) bData.Type = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.TypeId.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.SubTypeId.ToString()) != null) bData.SubType = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.SubTypeId.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.StyleId.ToString()) != null) bData.Style = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.StyleId.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.VariantId.ToString()) != null) bData.Variant = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.VariantId.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.MarginRate.ToString()) != null) bData.MarginPercentage = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.MarginRate.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.SDiscRate.ToString()) != null) bData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute(LandevelEnums.NameOfTheColumn.SDiscRate.ToString()).Value);
                    // Narration2 and Narration3 become PartNo2 and ConsignmentNo and must be
                    // present.
                    bData.PartNo2 = xele.Attribute(LandevelEnums.NameOfTheColumn.Narration2.ToString()).Value;
                    bData.ConsignmentNo = xele.Attribute(LandevelEnums.NameOfTheColumn.Narration3.ToString()).Value;
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.RackId.ToString()) != null) bData.Rack = lh.GetCommonMstData(xele.Attribute(LandevelEnums.NameOfTheColumn.RackId.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.StyleNo.ToString()) != null) bData.StyleNo = xele.Attribute(LandevelEnums.NameOfTheColumn.StyleNo.ToString()).Value;
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.UPLUG.ToString()) != null) bData.UPLUG = Convert.ToInt32(xele.Attribute(LandevelEnums.NameOfTheColumn.UPLUG.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.NameOfTheColumn.Date1.ToString()) != null)
                    {
                        // Date1, when present, is the expiry date, and ExpiryDateString is then
                        // set from ExpiryDateAsddMMyyyy.
                        bData.ExpiryDate = Convert.ToDateTime(xele.Attribute(LandevelEnums.NameOfTheColumn.Date1.ToString()).Value);
                        bData.ExpiryDateString = bData.ExpiryDateAsddMMyyyy;
                    }

                    // Searches the grandchildren of the product row for ProductsBarcodesData
                    // elements. Each one found overwrites the barcode-level rates, so with several
                    // the last wins, and with none those fields keep their defaults.
                    foreach (XElement dr in xele.Elements().Elements())
                    {
                        if (dr.Name.ToString() == LandevelEnums.QueryDataTypeName.ProductsBarcodesData.ToString())
                        {
                            if (dr.Attribute(LandevelEnums.AttributeName.PRate.ToString()) != null)
                            {
                                bData.PRate = Convert.ToDecimal(dr.Attribute(LandevelEnums.AttributeName.PRate.ToString()).Value);
                            }
                            if (dr.Attribute(LandevelEnums.AttributeName.SalesRate.ToString()) != null)
                            {
                                // The SalesRate attribute is written to both SalesRate and SRate.
                                bData.SalesRate = Convert.ToDecimal(dr.Attribute(LandevelEnums.AttributeName.SalesRate.ToString()).Value);
                                bData.SRate = Convert.ToDecimal(dr.Attribute(LandevelEnums.AttributeName.SalesRate.ToString()).Value);
                            }
                            if (dr.Attribute(LandevelEnums.NameOfTheColumn.RatioWithVAT.ToString()) != null)
                            {
                                bData.RatioWithVAT = Convert.ToDecimal(dr.Attribute(LandevelEnums.NameOfTheColumn.RatioWithVAT.ToString()).Value);
                            }
                            if (dr.Attribute(LandevelEnums.NameOfTheColumn.RatioWithoutVAT.ToString()) != null)
                            {
                                bData.RatioWithoutVAT = Convert.ToDecimal(dr.Attribute(LandevelEnums.NameOfTheColumn.RatioWithoutVAT.ToString()).Value);
                            }
                            if (dr.Attribute(LandevelEnums.AttributeName.CurrencyId.ToString()) != null)
                            {
                                bData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute(LandevelEnums.AttributeName.CurrencyId.ToString()).Value);
                            }
                            if (dr.Attribute(LandevelEnums.AttributeName.ExchangeRate.ToString()) != null)
                            {
                                bData.ExchangeRate = Convert.ToDecimal(dr.Attribute(LandevelEnums.AttributeName.ExchangeRate.ToString()).Value);
                            }
                            if (dr.Attribute(LandevelEnums.NameOfTheColumn.SchemeQty.ToString()) != null) bData.SchemeQty = Convert.ToDecimal(dr.Attribute(LandevelEnums.NameOfTheColumn.SchemeQty.ToString()).Value);
                            if (dr.Attribute(LandevelEnums.NameOfTheColumn.SchemeDiscRate.ToString()) != null) bData.BSchemeDiscRate = Convert.ToDecimal(dr.Attribute(LandevelEnums.NameOfTheColumn.SchemeDiscRate.ToString()).Value);
                        }
                    }



                    // ReturnBalance needs the header's StorageBin id, so the header section must
                    // already have been filled. The row joins the body only after every field is
                    // set.
                    bData.ReturnBalance = bData.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, bData.Product);
                    _viewModel._bodyDataSource.Add(bData);
                }
            }
        }

        /// <summary>
        /// Looks up the loyalty card in the header's CardNo and does nothing when CardNo is null or
        /// empty. If the card is found, each returned element sets the party, checked against
        /// PartyList, and the available points, and the party combo box is disabled. If nothing
        /// comes back, the combo box's enabled state returns to isPartyEnabled, the party falls
        /// back to _configurationParty, and available points become 0.
        /// </summary>
        private void GetCustomerLoyalityPointsInfo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                XElement customerdataXEle = new XElement(LandevelEnums.ActionType.LoyalityPoints.ToString(), new XElement(LandevelEnums.NameOfTheTable.LoyalityPointsData.ToString()
                    , new XAttribute(LandevelEnums.AttributeName.LCardNo.ToString(), _viewModel._headerData.CardNo)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.GetLoyalityCardInfo.ToString(), customerdataXEle, LandevelEnums.TransType.TransTypeNA.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement Xele = XElement.Parse(result);
                    foreach (XElement dataXEle in Xele.Elements())
                    {
                        // MstId and AvailablePoints are read without null checks on each returned
                        // element; with several elements the last one's values remain.
                        CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute(LandevelEnums.AttributeName.MstId.ToString()).Value);
                        _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(data, _viewModel.PartyList);
                        _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(dataXEle.Attribute(LandevelEnums.AttributeName.AvailablePoints.ToString()).Value);
                    }
                    comboParty.IsEnabled = false;
                }
                else
                {
                    comboParty.IsEnabled = _viewModel.isPartyEnabled;
                    _viewModel._headerData.Party = null;
                    _viewModel._headerData.Party = _viewModel._configurationParty;
                    _viewModel._summaryData.AvailableLoyalityPoints = 0;
                }
            }
        }

        /// <summary>
        /// Queries GetSrlNoInfo for the row's LineInfo barcode and returns the reply as an integer.
        /// An empty or non-integer reply parses to 0, which GetBodyFillingValuesByBillNo treats as
        /// a skip; only 1 admits the row.
        /// </summary>
        public int CheckBarcodeExistence(XElement xele)
        {
            int result = 0;
            XElement qryXEle = new XElement(LandevelEnums.ActionType.Barcode.ToString(), new XElement(LandevelEnums.NameOfTheTable.BarcodeData.ToString()
                , new XAttribute(LandevelEnums.AttributeName.Barcode.ToString(), xele.Attribute(LandevelEnums.AttributeName.LineInfo.ToString()).Value)));

            string XEleStr = dch.GetResultFromDataBase(LandevelEnums.SPName.GetSrlNoInfo.ToString(), qryXEle, LandevelEnums.TransType.APInvoiceItemReturn.ToString());
            int.TryParse(XEleStr, out result);

            return result;
        }



        /// <summary>
        /// When the box is checked and FillBalance reads 1, every row with a positive InvQty gets
        /// Qty set to InvQty minus ReturnQty. For example, InvQty 4 and ReturnQty 1 give Qty 3.
        /// Rows with no invoice quantity are left alone.
        /// </summary>
        private void chbxFillBalance_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.FillBalance == 1)
            {
                foreach (AccountingPOSBodyData tbRow in _viewModel._bodyDataSource)
                {
                    if (tbRow.InvQty > 0)
                    {
                        tbRow.Qty = tbRow.InvQty - tbRow.ReturnQty;
                    }
                }
            }
        }

        /// <summary>
        /// When FillBalance reads 0, Qty is reset to 0 on rows with a positive InvQty, and other
        /// rows are left as they are.
        /// </summary>
        private void chbxFillBalance_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.FillBalance == 0)
            {
                foreach (AccountingPOSBodyData tbRow in _viewModel._bodyDataSource)
                {
                    if (tbRow.InvQty > 0)
                    {
                        tbRow.Qty = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Numbers each row header from 1 by its index, so index 0 shows "1".
        /// </summary>
        public void dgArticles_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The Delete key removes a row only in full-row selection mode and only after the user
        /// confirms. Selection then returns to CellOrRowHeader whether or not a row was removed, so
        /// a second Delete press in cell mode does nothing.
        /// </summary>
        private void dgArticles_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (_viewModel._bodyDataSource.Count > 0)
                    {
                        // The row to remove is the current cell's item cast to
                        // AccountingPOSBodyData.
                        AccountingPOSBodyData toBeDeleted = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                        if (msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Are you sure, want to delete the Row?", true))
                        {
                            _viewModel._bodyDataSource.Remove(toBeDeleted);
                            // Row headers are renumbered for the new count, then totals are
                            // recomputed.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Row deleted successfully");
                            _viewModel.UpdateSummaryData();
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
        }

        /// <summary>
        /// Context-menu delete removes the current cell's row after confirmation and adds it to
        /// beforeEditingList. It then renumbers the headers and recomputes totals. Unlike the
        /// Delete key, it does not require full-row selection mode.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                AccountingPOSBodyData toBeDeleted = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                if (msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Are you sure, want to delete the Row?", true))
                {
                    _viewModel._bodyDataSource.Remove(toBeDeleted);
                    _viewModel.beforeEditingList.Add(toBeDeleted);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(LandevelEnums.MessageType.Exclamation, "Row deleted successfully");
                    _viewModel.UpdateSummaryData();
                    // BillValue takes Net only after UpdateSummaryData has recomputed it. After
                    // that, DoNotAllowDuplicateProductsInSales and then
                    // GetDiscRateUsingDiscStructureProperties run on the reduced body.
                    _viewModel._summaryData.BillValue = _viewModel._summaryData.Net;
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                    _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                }
            }

            // Selection mode returns to CellOrRowHeader even when the body was empty or the user
            // declined.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }


        /// <summary>
        /// Edits the current row in an ExcessAdvAddProductsWindowUC dialog, but only rows marked
        /// FromExcessAdvWindow; other rows and a null current item are ignored. The row's values
        /// are copied into the dialog's header data, and the dialog is shown modally. If the user
        /// presses Add, the values are copied back onto the same row object.
        /// </summary>
        private void miEdit_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                AccountingPOSBodyData dData = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                if (dData != null && dData.FromExcessAdvWindow)
                {
                ExcessAdvAddProductsWindowUC aepw = new ExcessAdvAddProductsWindowUC(_viewModel, true);

                MstBaseUnitData prodMstData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dData.Product.Id);
                aepw._headerdata.Currency = dData.Currency;
                aepw._headerdata.ExchangeRate = dData.ExchangeRate;
                // The dialog's product is matched by id against the dialog's own ProductList, not
                // taken from the row's product object.
                aepw._headerdata.Product = lh.GetCommonMstDataByGivenList(dData.Product.Id, aepw.ProductList);
                aepw._headerdata.Color = dData.Color;
                aepw._headerdata.Size = dData.Size;
                aepw._headerdata.Brand = dData.Brand;
                aepw._headerdata.Category = dData.Category;
                aepw._headerdata.SubCategory = dData.SubCategory;
                aepw._headerdata.Type = dData.Type;
                aepw._headerdata.SubType = dData.SubType;
                aepw._headerdata.Style = dData.Style;
                aepw._headerdata.Variant = dData.Variant;
                aepw._headerdata.Qty = dData.Qty;
                aepw._headerdata.ConsignmentNo = dData.ConsignmentNo;
                aepw._headerdata.PartNo2 = dData.PartNo2;
                aepw._headerdata.PRate = dData.PRate;
                aepw._headerdata.RatioWithoutVAT = dData.RatioWithoutVAT;
                aepw._headerdata.RatioWithVAT = dData.RatioWithVAT;
                aepw._headerdata.SalesRate = dData.SalesRate;
                aepw._headerdata.SaleDiscPercentage = dData.SaleDiscPercentage;
                aepw._headerdata.MRP = dData.MRP;
                aepw._headerdata.ExpiryDate = dData.ExpiryDate;
                aepw._headerdata.SchemeQty = dData.SchemeQty;
                aepw._headerdata.BSchemeDiscRate = dData.BSchemeDiscRate;

                // For random-weight, manual-barcode and both serial-number barcode types, the
                // dialog also gets the row's barcode line info and RMA data source and has
                // ManualBarcode set to 1.
                if (prodMstData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.RandomWeight)) ||
                    prodMstData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcode)) ||
                     prodMstData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNumberwithoutSystemBarcode)) ||
                     prodMstData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNumberwithSystemBarcode)))
                {
                    aepw._headerdata.LineInfo = dData.Barcode;
                    aepw._headerdata.RMADataSource = dData.RMADataSource;
                    aepw._headerdata.LineInfo = dData.LineInfo;
                    aepw._headerdata.ManualBarcode = 1;
                }
                CustomWindow cw = new CustomWindow(aepw, "Add",
                    "Close", "Add Products To Body");
                // The dialog is 900 by 400. ShowDialog blocks until it closes, and OKClicked then
                // tells whether Add was pressed.
                cw.Width = 900;
                cw.Height = 400;
                cw.ShowDialog();
                if (cw.OKClicked)
                {
                    // The barcode-type check below uses the product now in the dialog's header
                    // data, not the row's original product.
                    MstBaseUnitData prodMstData1 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(aepw._headerdata.Product.Id);
                    dData.FromExcessAdvWindow = true;
                    dData.Currency = aepw._headerdata.Currency;
                    dData.ExchangeRate = aepw._headerdata.ExchangeRate;
                    dData.Color = aepw._headerdata.Color;
                    dData.Size = aepw._headerdata.Size;
                    dData.Brand = aepw._headerdata.Brand;
                    dData.Category = aepw._headerdata.Category;
                    dData.SubCategory = aepw._headerdata.SubCategory;
                    dData.Type = aepw._headerdata.Type;
                    dData.SubType = aepw._headerdata.SubType;
                    dData.Style = aepw._headerdata.Style;
                    dData.Variant = aepw._headerdata.Variant;
                    dData.Qty = aepw._headerdata.Qty;
                    // Rate is set from the dialog's SalesRate, the same value that SalesRate
                    // receives below.
                    dData.Rate = aepw._headerdata.SalesRate;
                    dData.ConsignmentNo = aepw._headerdata.ConsignmentNo;
                    dData.PartNo2 = aepw._headerdata.PartNo2;
                    dData.PRate = aepw._headerdata.PRate;
                    dData.RatioWithVAT = aepw._headerdata.RatioWithVAT;
                    dData.RatioWithoutVAT = aepw._headerdata.RatioWithoutVAT;
                    dData.MRP = aepw._headerdata.MRP;
                    dData.SalesRate = aepw._headerdata.SalesRate;
                    dData.SaleDiscPercentage = aepw._headerdata.SaleDiscPercentage;
                    dData.ExpiryDate = aepw._headerdata.ExpiryDate;
                    dData.SchemeQty = aepw._headerdata.SchemeQty;
                    dData.BSchemeDiscRate = aepw._headerdata.BSchemeDiscRate;
                    if (prodMstData1.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.RandomWeight)) ||
                        prodMstData1.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcode)) ||
                        prodMstData1.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNumberwithoutSystemBarcode)) ||
                        prodMstData1.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNumberwithSystemBarcode)))
                    {
                        // For the barcode types listed, the row takes its barcode and line info
                        // from the dialog's LineInfo, along with the RMA data source, and is
                        // flagged ManualBarcode = 1.
                        dData.Barcode = aepw._headerdata.LineInfo;
                        dData.RMADataSource = aepw._headerdata.RMADataSource;
                        dData.LineInfo = aepw._headerdata.LineInfo;
                        dData.ManualBarcode = 1;
                    }
                }
                }
            }

        }
    }
}
