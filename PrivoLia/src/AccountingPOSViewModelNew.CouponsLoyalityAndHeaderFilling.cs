/*
 * Rebuilds the POS screen's state from XML. Each method walks the child elements of one XElement
 * and turns their attributes into header fields, summary totals or rows in the view model's
 * collections. Id attributes become master-data objects through lh, either loaded directly or
 * matched against a preloaded list such as BranchList or PartyList. Some methods clear their
 * target collection first and others only append, so calling an appending one twice duplicates
 * rows. HeaderFillingValues sets _summaryData.Inclusive, which ExchangeProductsDataFilling copies
 * into every exchange row. CreditVoucherAmount must already be set before either credit-voucher
 * method runs, because both read no elements when it is zero or less.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region Member Functions
        #region Filling Values for Coupons
        /// <summary>
        /// Appends one CouponsBodyData per child element and does not clear _couponsDataSource
        /// first. Each attribute is optional, and a missing one leaves that property at its
        /// default. A Qty, Denomination or Total that is present but not numeric makes
        /// Convert.ToDecimal throw FormatException, which stops the loop after the earlier rows
        /// have already been added.
        /// </summary>
        private void CouponsDataSourceFilling(XElement XEle)
        {
            foreach (XElement dataXEle in XEle.Elements())
            {
                CouponsBodyData CBD = new CouponsBodyData();
                if (dataXEle.Attribute("CouponId") != null)
                    CBD.Coupons = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CouponId").Value);
                if (dataXEle.Attribute("Qty") != null)
                    CBD.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                if (dataXEle.Attribute("Denomination") != null)
                    CBD.Denomination = Convert.ToDecimal(dataXEle.Attribute("Denomination").Value);
                if (dataXEle.Attribute("Total") != null)
                    CBD.Total = Convert.ToDecimal(dataXEle.Attribute("Total").Value);
                if (dataXEle.Attribute("Narration") != null)
                    CBD.Narration = dataXEle.Attribute("Narration").Value;
                _couponsDataSource.Add(CBD);
            }
            // A blank CouponsBodyData is added after the parsed rows, so every call adds one empty
            // entry, even when XEle has no children.
            _couponsDataSource.Add(new CouponsBodyData());
        }
        #endregion

        #region Filling Loyality Points To Control
        /// <summary>
        /// Copies the card number and the redeemed and available points from each child. Every
        /// child overwrites the same three fields, so only the last element's values remain, and an
        /// element with no children leaves them untouched.
        /// </summary>
        private void LoyalityPointsFilling(XElement XEle)
        {
            foreach (XElement dataXEle in XEle.Elements())
            {
                // All three attributes are read without a null check, so each child must carry
                // LCardNo, RedimPoints and AvailablePoints or the Value access throws.
                _headerData.CardNo = dataXEle.Attribute("LCardNo").Value;
                _summaryData.RedimLoyalityPoints = Convert.ToDecimal(dataXEle.Attribute("RedimPoints").Value);
                _summaryData.AvailableLoyalityPoints = Convert.ToDecimal(dataXEle.Attribute("AvailablePoints").Value);
            }
        }
        #endregion

        #region Filling Product Barcodes Values
        /// <summary>
        /// Builds one AccountingPOSBodyDataNew per child named ProductsBarcodesData and appends it
        /// to _bodyDataSource. Children with any other name are skipped. Each row is created with
        /// this view model passed in, and the list is not cleared first.
        /// </summary>
        private void ProductBarcodesFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "ProductsBarcodesData")
                {
                    AccountingPOSBodyDataNew opbdn = new AccountingPOSBodyDataNew(this);
                    // ProductId, Barcode, ColorId, SizeId, Qty and Rate are required. The optional
                    // rate and ratio attributes below keep their defaults when absent.
                    opbdn.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    opbdn.Barcode = dataXEle.Attribute("Barcode").Value;
                    opbdn.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                    opbdn.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                    if (dataXEle.Attribute("StyleNo") != null)
                    {
                        opbdn.StyleNo = dataXEle.Attribute("StyleNo").Value;
                    }
                    opbdn.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                    opbdn.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                    if (dataXEle.Attribute("PRate") != null)
                    {
                        opbdn.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                    }
                    if (dataXEle.Attribute("SalesRate") != null)
                    {
                        // The single SalesRate attribute fills both SalesRate and SRate, so the
                        // two properties start out equal.
                        opbdn.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                        opbdn.SRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                    }

                    if (dataXEle.Attribute("RatioWithVAT") != null)
                    {
                        opbdn.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                    }

                    if (dataXEle.Attribute("RatioWithoutVAT") != null)
                    {
                        opbdn.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                    }

                    // Searches the grandchildren, not the direct children, for ProductsData
                    // elements. If several match, each overwrites the unit and amount fields and
                    // the last one wins. If none match, Unit, Gross, DiscRate, Disc, VATRate, VAT
                    // and Net stay at their defaults.
                    foreach (XElement xEle in dataXEle.Elements().Elements())
                    {
                        if (xEle.Name.ToString() == "ProductsData")
                        {
                            opbdn.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);
                            opbdn.Gross = Convert.ToDecimal(xEle.Attribute("Gross").Value);
                            opbdn.DiscRate = Convert.ToDecimal(xEle.Attribute("DiscRate").Value);
                            opbdn.Disc = Convert.ToDecimal(xEle.Attribute("Disc").Value);
                            opbdn.VATRate = Convert.ToDecimal(xEle.Attribute("VATRate").Value);
                            opbdn.VAT = Convert.ToDecimal(xEle.Attribute("VAT").Value);
                            opbdn.Net = Convert.ToDecimal(xEle.Attribute("Net").Value);
                        }
                    }
                    // The row is added once, after all its nested data has been applied.
                    _bodyDataSource.Add(opbdn);
                }
            }
        }
        #endregion

        #region Filling Exchange Products Values
        /// <summary>
        /// Replaces the exchange list with one AccountingExchangeData per child element.
        /// </summary>
        private void ExchangeProductsDataFilling(XElement XEle)
        {
            // Clearing first means repeated calls replace the exchange rows instead of adding to
            // them.
            _exchangebodyDataSource.Clear();
            foreach (XElement dataXEle in XEle.Elements())
            {
                AccountingExchangeData exdata = new AccountingExchangeData();
                // Copies the bool flag as an integer, true giving 1 and false 0, using the value
                // it has at call time. HeaderFillingValues sets that flag from OrderVNoId, so the
                // header must be filled first for the rows to reflect it.
                exdata.Inclusive = Convert.ToInt32(_summaryData.Inclusive);
                if (dataXEle.Attribute("BillDate") != null)
                    exdata.BillDate = dataXEle.Attribute("BillDate").Value;
                if (dataXEle.Attribute("ExchangeVoucherNo") != null)
                    exdata.VoucherNo = dataXEle.Attribute("ExchangeVoucherNo").Value;
                // VoucherNo is parsed with TryParse, so a missing or non-numeric value leaves
                // TransId at its default instead of throwing. For example, "1024" sets TransId to
                // 1024, while "abc" is ignored.
                if (dataXEle.Attribute("VoucherNo") != null)
                {
                    long exchangeTransId = 0;
                    if (long.TryParse(dataXEle.Attribute("VoucherNo").Value, out exchangeTransId))
                    {
                        exdata.TransId = exchangeTransId;
                    }
                }
                // Barcode, ProductId, ExecutiveId, ColorId, SizeId, Qty, CF and most later
                // attributes are read without null checks and must be present on every child.
                exdata.Barcode = dataXEle.Attribute("Barcode").Value;
                exdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                // Description is taken from the looked-up product, so this line relies on the
                // lookup returning an object for the given ProductId.
                exdata.Description = exdata.Product.Description;
                exdata.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                exdata.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                exdata.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                if (dataXEle.Attribute("IssuedQty") != null)
                    exdata.IssuedQty = Convert.ToDecimal(dataXEle.Attribute("IssuedQty").Value);
                if (dataXEle.Attribute("ReturnedQty") != null)
                    exdata.ReturnedQty = Convert.ToDecimal(dataXEle.Attribute("ReturnedQty").Value);
                exdata.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                // Stored quantities may be negative, and the row always keeps the magnitude, so -3
                // becomes 3.
                if (exdata.Qty < 0)
                {
                    exdata.Qty = -exdata.Qty;
                }
                exdata.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                exdata.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                // PreviousQty is captured after the sign flip, so it records the positive
                // quantity.
                exdata.PreviousQty = exdata.Qty;
                exdata.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                exdata.SRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                exdata.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                exdata.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                exdata.CurrencyId = Convert.ToInt64(dataXEle.Attribute("CurrencyId").Value);
                exdata.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                exdata.Brand = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BrandId").Value);
                exdata.Category = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CategoryId").Value);
                exdata.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SubCategoryId").Value);
                if (dataXEle.Attribute("TypeId") != null)
                    exdata.Type = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("TypeId").Value);
                if (dataXEle.Attribute("SubTypeId") != null)
                    exdata.SubType = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SubTypeId").Value);
                if (dataXEle.Attribute("StyleId") != null)
                    exdata.Style = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("StyleId").Value);
                if (dataXEle.Attribute("VariantId") != null)
                    exdata.Variant = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("VariantId").Value);
                if (dataXEle.Attribute("MarginRate") != null)
                    exdata.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                if (dataXEle.Attribute("SDiscRate") != null)
                    exdata.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                exdata.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                exdata.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                exdata.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                exdata.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                exdata.Gross = Convert.ToDecimal(dataXEle.Attribute("Gross").Value);
                exdata.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
                exdata.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
                exdata.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                exdata.CSTRate = Convert.ToDecimal(dataXEle.Attribute("CSTRate").Value);
                if (dataXEle.Attribute("CessRate") != null)
                    exdata.CessRate = Convert.ToDecimal(dataXEle.Attribute("CessRate").Value);
                if (dataXEle.Attribute("ServiceTaxRate") != null)
                    exdata.STRate = Convert.ToDecimal(dataXEle.Attribute("ServiceTaxRate").Value);
                if (dataXEle.Attribute("RackId") != null)
                    exdata.Rack = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("RackId").Value);
                if (dataXEle.Attribute("StyleNo") != null)
                    exdata.StyleNo = dataXEle.Attribute("StyleNo").Value;
                if (dataXEle.Attribute("UPLUG") != null)
                    exdata.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);
                // Divides only when the quantity is positive, which keeps a zero Qty from throwing
                // DivideByZeroException. With GrossMinusDisc 90 and Qty 3 the per-unit value is
                // 30. Because of the earlier sign flip Qty cannot be negative here, so only zero
                // skips this step.
                if (exdata.Qty > 0)
                {
                    if (dataXEle.Attribute("GrossMinusDisc") != null)
                        exdata.BillDiscAfterNetPerQty = (Convert.ToDecimal(dataXEle.Attribute("GrossMinusDisc").Value) / exdata.Qty);
                }
                exdata.AssVal = Convert.ToDecimal(dataXEle.Attribute("AssVal").Value);
                _exchangebodyDataSource.Add(exdata);
            }
        }
        #endregion

        #region Setting Creditvoucher PendingId
        /// <summary>
        /// Sets the summary's PendingId from the children only when the credit voucher amount is
        /// positive. Each child overwrites it, so the last element's PendingId is kept. A zero or
        /// negative amount leaves PendingId unchanged.
        /// </summary>
        private void SetCreditVoucherPendingId(XElement XEle)
        {
            if (_summaryData.CreditVoucherAmount > 0)
            {
                foreach (XElement dataXEle in XEle.Elements())
                {
                    _summaryData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                }
            }
        }
        #endregion

        #region Setting Credit Voucher PendingId For Pos
        /// <summary>
        /// Builds the list of credit vouchers to set off, one entry per child, each holding a
        /// pending id and a set-off value.
        /// </summary>
        private void SetCreditVoucherPendingIdForPOS(XElement XEle)
        {
            // The list is cleared before the amount check, so when CreditVoucherAmount is zero or
            // negative the result is an empty list, not the old entries.
            _creditVoucherDataSource.Clear();
            if (_summaryData.CreditVoucherAmount > 0)
            {
                foreach (XElement dataXEle in XEle.Elements())
                {
                    TransactionsModel.AccountingCreditVoucherData pCreditList = new TransactionsModel.AccountingCreditVoucherData();
                    // Both attributes are optional, and a missing one leaves that entry's field at
                    // its default.
                    if (dataXEle.Attribute("PendingId") != null)
                        pCreditList.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    if (dataXEle.Attribute("PendingSetoffValue") != null)
                        pCreditList.CreditVoucherAmount = Convert.ToDecimal(dataXEle.Attribute("PendingSetoffValue").Value);
                    _creditVoucherDataSource.Add(pCreditList);
                }
            }
        }
        #endregion

        #region Filling Chit Copy Values
        /// <summary>
        /// Appends one MultipleCopyVNoBodyData per child to _copyVNoDataSource without clearing it.
        /// ChitName becomes the copy voucher text and ChitNameId its transaction id, and each is
        /// optional.
        /// </summary>
        private void CopyVNoFillingValues(XElement dataXEle)
        {
            foreach (XElement headerXEle in dataXEle.Elements())
            {
                MultipleCopyVNoBodyData CopyVnoData = new MultipleCopyVNoBodyData();
                if (headerXEle.Attribute("ChitName") != null)
                    CopyVnoData.CopyVoucher = headerXEle.Attribute("ChitName").Value;
                if (headerXEle.Attribute("ChitNameId") != null)
                    CopyVnoData.TransId = Convert.ToInt64(headerXEle.Attribute("ChitNameId").Value);
                if (headerXEle.Attribute("Date") != null)
                {
                    CopyVnoData.VoucherDate = Convert.ToDateTime(headerXEle.Attribute("Date").Value);

                }
                _copyVNoDataSource.Add(CopyVnoData);
            }
        }
        #endregion

        #region Filling Gift Voucher Values
        /// <summary>
        /// Appends one GiftVouchersIssueHeaderData per child, then recomputes the summary's gift
        /// voucher total.
        /// </summary>
        private void GiftVoucherBarcodesFillingValues(XElement dataXEle)
        {
            foreach (XElement headerXEle in dataXEle.Elements())
            {
                GiftVouchersIssueHeaderData Giftvouchers = new GiftVouchersIssueHeaderData();
                if (headerXEle.Attribute("GiftVoucherNo") != null)
                    Giftvouchers.GiftVoucherNo = headerXEle.Attribute("GiftVoucherNo").Value;
                // GiftVoucherId is resolved through the common lookup, while BranchId goes through
                // the database lookup by master id.
                if (headerXEle.Attribute("GiftVoucherId") != null)
                    Giftvouchers.GiftVoucher = lh.GetCommonMstData(headerXEle.Attribute("GiftVoucherId").Value);
                if (headerXEle.Attribute("BranchId") != null)
                    Giftvouchers.Branch = lh.GetMasterDataFromDataBaseUsingMstId(headerXEle.Attribute("BranchId").Value);
                if (headerXEle.Attribute("ExpiryDate") != null)
                    Giftvouchers.ExpiryDate = Convert.ToDateTime(headerXEle.Attribute("ExpiryDate").Value);
                if (headerXEle.Attribute("Validity") != null)
                    Giftvouchers.Validity = Convert.ToInt32(headerXEle.Attribute("Validity").Value);
                if (headerXEle.Attribute("Value") != null)
                    Giftvouchers.VoucherValue = Convert.ToDecimal(headerXEle.Attribute("Value").Value);
                if (headerXEle.Attribute("IssuedDate") != null)
                    Giftvouchers.IssuedDate = Convert.ToDateTime(headerXEle.Attribute("IssuedDate").Value);
                if (headerXEle.Attribute("Remarks") != null)
                    Giftvouchers.Remarks = headerXEle.Attribute("Remarks").Value;
                _giftVouchersDataSource.Add(Giftvouchers);
            }
            // The sum covers the whole collection, including entries present before this call.
            // With an existing 100 and new vouchers of 50 and 25, the total becomes 175.
            _summaryData.GiftVoucherAmount = _giftVouchersDataSource.Sum(x => x.VoucherValue);
        }
        #endregion

        #region Filling Header Values
        /// <summary>
        /// Copies header attributes into _headerData, _summaryData and the transaction ids once per
        /// child element, so when there are several children the last one's values win for every
        /// field it carries. Some attribute names feed more than one unrelated field. BranchId,
        /// LocationId, AccountId, PriceListId and Remarks are read without null checks and must be
        /// present.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                #region Date
                // In edit mode the stored TransId and Date are kept, and AreaId becomes the copy
                // voucher id. Otherwise the transaction id is reset to 0 and the date is set to
                // the current time. Any TransId present is then kept only as the copy and
                // held-against ids.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                    if (headerDataXEle.Attribute("AreaId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value);
                    }
                }
                else
                {
                    if (headerDataXEle.Attribute("TransId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    }
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                #endregion

                #region Bed Account Return Refund in POS
                // BEDAccountId is read only when present; the value is also stored as the return
                // amount.
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                    _summaryData.AmountReturn = Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value);
                #endregion

                #region Branch
                // The branch is loaded by id and then checked against BranchList, and the header
                // keeps the result of that check.
                CommonMstData tempObject = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(tempObject, BranchList);
                #endregion

                #region Location
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                #endregion

                #region Storage Bin
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    // EditBinId keeps the loaded bin's id alongside the bin object.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                #endregion

                #region TransactedUser
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
                #endregion

                #region AreaId
                if (headerDataXEle.Attribute("AreaId") != null)
                {

                }
                #endregion

                #region Project
                // Scheme, executive, price list, agent and similar fields are matched against
                // their preloaded lists instead of being loaded from the database.
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.Scheme = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ProjectId").Value, SchemesList);
                }
                #endregion

                #region Party
                // Like the branch, the party is loaded by id and validated against PartyList
                // before it is stored.
                CommonMstData tempParty = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(tempParty, PartyList);
                #endregion

                #region SalesAccount ContraAccountId
                // The && short-circuits, so the id is converted only when the attribute exists. An
                // id of 0 or less leaves SalesAccount unchanged.
                if (headerDataXEle.Attribute("ContraAccountId") != null && Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData tempSalesAcc = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(tempSalesAcc, SalesAccountList);
                }
                #endregion

                #region EdCessAccount
                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    // Picks the first barcode policy whose base id equals EdCessAccountId. The
                    // attribute is converted again for each list item, and with no match
                    // BarcodePolicyData keeps its previous value.
                    var tempEdcessAccount = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (tempEdcessAccount != null && tempEdcessAccount.Count > 0)
                    {
                        _headerData.BarcodePolicyData = tempEdcessAccount[0];
                    }
                }
                #endregion

                #region Executive
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                #endregion

                #region TaxClass
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    // A TaxClassId of 0 or less leaves TaxClass unchanged.
                    if (Convert.ToInt64(headerDataXEle.Attribute("TaxClassId").Value) > 0)
                    {
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TaxClassId").Value, TaxClassList);
                    }
                }
                #endregion

                #region Price List
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("PriceListId").Value, PriceListList);
                #endregion

                #region DiscStructure
                if (headerDataXEle.Attribute("SHEdCessAccountId") != null)
                    _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("SHEdCessAccountId").Value, DiscStructureList);
                #endregion

                #region Remarks
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                #endregion

                #region PSUser
                if (headerDataXEle.Attribute("PSUser") != null)
                    _headerData.PSUser = headerDataXEle.Attribute("PSUser").Value;
                #endregion

                #region MrVNo
                // MRVNoId feeds two fields. The raw text becomes MrVNo here, and the next region
                // turns the same value into the card-checked flag.
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }
                #endregion

                #region Card Check
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    // Any nonzero number counts as checked, so "0" gives false while "1" or "5"
                    // give true. A non-numeric value throws.
                    _summaryData.CardChecked = Convert.ToBoolean(Convert.ToInt64(headerDataXEle.Attribute("MRVNoId").Value));
                }
                #endregion

                #region RefBillNo
                if (headerDataXEle.Attribute("RefBillNo") != null)
                    _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                if (headerDataXEle.Attribute("RefBillDate") != null)
                    _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                #endregion

                #region LRNo
                if (headerDataXEle.Attribute("LRNo") != null)
                    _headerData.LRNo = headerDataXEle.Attribute("LRNo").Value;
                if (headerDataXEle.Attribute("LRDate") != null)
                    _headerData.LRDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                #endregion

                #region Broker
                // Broker, Waybill and Vehicle each write the same text into an address line and
                // into their own named field: Address1, Address2 and Address3 in that order.
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Address1 = headerDataXEle.Attribute("Broker").Value;
                    _headerData.Broker = _headerData.Address1;
                }
                #endregion

                #region Waybill
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Address2 = headerDataXEle.Attribute("Waybill").Value;
                    _headerData.Waybill = _headerData.Address2;
                }
                #endregion

                #region Vehicle
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Address3 = headerDataXEle.Attribute("Vehicle").Value;
                    _headerData.Vehicle = _headerData.Address3;
                }
                #endregion

                #region Driver
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                #endregion

                #region Credit Bill
                // EdCessAccountId is read a second time here as the credit bill number. TryParse
                // writes 0 on failure, so a non-numeric value sets CreditBill to 0 instead of
                // leaving it unchanged.
                if (headerDataXEle.Attribute("EdCessAccountId") != null)
                {
                    int tempJV = 0;
                    int.TryParse(headerDataXEle.Attribute("EdCessAccountId").Value, out tempJV);
                    _summaryData.CreditBill = tempJV;
                }
                #endregion

                #region Order VoucherNo Id Inclusive
                // A positive OrderVNoId turns Inclusive on, and zero or a negative value turns it
                // off. Without the attribute the flag keeps its previous value.
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerDataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
                #endregion

                #region Currency
                if (headerDataXEle.Attribute("CurrencyId") != null)
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                #endregion

                #region ExchangeRateType
                if (headerDataXEle.Attribute("ExchangeRateTypeId") != null)
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                #endregion

                #region ExchangeRate
                if (headerDataXEle.Attribute("ExchangeRate") != null)
                    _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                #endregion

                #region Agent
                if (headerDataXEle.Attribute("AgentId") != null)
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("AgentId").Value, AgentList);
                #endregion

                #region VoucherType
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                #endregion

                #region Division
                if (headerDataXEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("DivisionId").Value, DivisionList);
                #endregion

                #region Transporter
                // Only a positive TransporterId is looked up in TransporterList.
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    if (Convert.ToInt64(headerDataXEle.Attribute("TransporterId").Value) > 0)
                    {
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("TransporterId").Value, TransporterList);
                    }
                }
                #endregion

                #region BillDiscApp
                // Unlike the credit bill region, ApplyTotalBillDisc is assigned only when BeatId
                // parses, so a bad value keeps the previous setting.
                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    int tempTotalBillDisc = 0;
                    if (int.TryParse(headerDataXEle.Attribute("BeatId").Value, out tempTotalBillDisc))
                        _summaryData.ApplyTotalBillDisc = tempTotalBillDisc;
                }
                #endregion

                #region BedAccount
                // BEDAccountId, already stored as the return amount above, is also looked up as an
                // account. ExSalesAccount is set, after validation against SalesAccountList, only
                // when the lookup returns an object with a positive id.
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    CommonMstData tempBed = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BEDAccountId").Value);
                    if (tempBed != null)
                    {
                        if (tempBed.Id > 0)
                        {
                            _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(tempBed, SalesAccountList);
                        }
                    }
                }
                #endregion

                #region DepartmentId
                // DepartmentId is stored as the day-end transaction id.
                if (headerDataXEle.Attribute("DepartmentId") != null)
                    _dayEndTransId = Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value);
                #endregion


                #region Refund
                // ProfitCentreId sets IsRefund through TryParse, so a non-numeric value gives 0.
                if (headerDataXEle.Attribute("ProfitCentreId") != null)
                {
                    int tempRefund = 0;
                    int.TryParse(headerDataXEle.Attribute("ProfitCentreId").Value, out tempRefund);

                    _summaryData.IsRefund = tempRefund;
                }
                #endregion
            }
        } 
        #endregion
        #endregion
    }
}
