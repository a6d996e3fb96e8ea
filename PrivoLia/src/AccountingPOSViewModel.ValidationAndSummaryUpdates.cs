/*
 * Loads the master-data lists for the sale header and runs the checks that decide whether a
 * point-of-sale voucher may be saved. It also recomputes summary totals from the row collections
 * and builds the voucher XML. The checks read shared fields (_headerData, _bodyDataSource,
 * _articlesData, _summaryData) and only return true or false. The Update methods write totals into
 * _summaryData. CollectionValidationForPOS and AmountValidation read ExchangeAmount, CouponsAmount
 * and Adjusted. Those values match the current rows only after UpdateExchangeSummaryData,
 * UpdateCouponsData and UpdateBillsAdjustmentsSummary have run.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Lists with a fixed master type are fetched from lh by MstTypeId. Branch, party,
        /// storage-bin, account, product, item, scheme and loyalty lists are reset to new empty
        /// lists instead of being loaded. ExecutiveList and HeaderExecutiveList come from two
        /// separate calls with the same type id.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            BranchList = new List<CommonMstData>();
            SchemeTypeList = GetSchemeTypeList();
            ExecutiveList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Executives));
            HeaderExecutiveList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Executives));
            VoucherTypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.VoucherTypes));
            AgentList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Agents));
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Divisions);
            TransporterList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Transporters));

            ColorList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Colors));
            SizeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Sizes));
            UnitList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Units));

            // These lists start empty on every call, so any earlier contents are dropped.
            PartyList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            ExSalesAccountList = new List<CommonMstData>();

            CashAccountList = new List<CommonMstData>();
            TaxTypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.TaxTypes));
            PriceListList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.PriceLists));
            LocationList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Locations));
            TaxClassList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.TaxClasses));

            ProductList = new List<CommonMstData>();
            WSProductList = new List<CommonMstData>();

            ItemsList = new List<CommonMstData>();
            SchemesList = new List<CommonMstData>();

            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DiscountStructure);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            LoyalityAccountList = new List<CommonMstData>();
            CouponsAccountList = lh.GetCommonMstDataList(MstTypeId.Coupons);
        }

        /// <summary>
        /// The group name comes from the row's own Product. The productMst argument plays no part
        /// in the result.
        /// </summary>
        private void SetProductGroup(AccountingPOSBodyData bodyData, CommonMstData productMst)
        {
            bodyData.ProductGroup = bodyData.Product.Group.Name;
        }

        /// <summary>
        /// The check runs in two stages. The null tests come first, and &amp;&amp; stops at the
        /// first failure, so the Id reads below never touch a null account. UPIAccount only has to
        /// be non-null here, because its Id is not tested. TransactionValidForSaveInAccountingPOS
        /// does test it. An empty DateAsString fails at once.
        /// </summary>
        public bool TransactionValidForSave()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Location != null
                && _headerData.StorageBin != null
                && _headerData.Party != null
                && _headerData.SalesAccount != null
                && _headerData.CashAccount != null
                && _headerData.CardAccount != null
                && _headerData.UPIAccount != null)
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.SalesAccount.Id > 0
                    && _headerData.CashAccount.Id > 0
                    && _headerData.CardAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// This is the stricter form of TransactionValidForSave. It also needs ExSalesAccount, and
        /// every account, including UPI and ExSalesAccount, must carry a positive Id.
        /// </summary>
        public bool TransactionValidForSaveInAccountingPOS()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Location != null
                && _headerData.StorageBin != null
                && _headerData.Party != null
                && _headerData.SalesAccount != null
                && _headerData.CashAccount != null
                && _headerData.CardAccount != null
                && _headerData.UPIAccount != null
                && _headerData.ExSalesAccount != null)
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.SalesAccount.Id > 0
                    && _headerData.CashAccount.Id > 0
                    && _headerData.CardAccount.Id > 0
                    && _headerData.UPIAccount.Id > 0
                    && _headerData.ExSalesAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A stock transfer pick list needs only the date, branch, location and storage bin. Party
        /// and account fields are ignored.
        /// </summary>
        public bool TransactionValidForSaveForstockTransferPickList()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Location != null
                && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// This form is for POS returns. Card and UPI accounts are not required, but the party,
        /// sales account and cash account must be set with positive Ids.
        /// </summary>
        public bool TransactionValidForSaveForPOSReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Location != null
                && _headerData.StorageBin != null
                && _headerData.Party != null
                && _headerData.SalesAccount != null
                && _headerData.CashAccount != null)
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.SalesAccount.Id > 0
                    && _headerData.CashAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// An empty row list returns false, because isValid starts false and is only set inside the
        /// loop. Every row needs Product.Id &gt; 0 and Qty &gt; 0. The first row that fails returns
        /// false. For example, rows (Id 5, Qty 2) and (Id 0, Qty 1) give false.
        /// </summary>
        public bool BodyValidation()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AccountingPOSBodyData body in _bodyDataSource)
                {
                    if (body.Product.Id > 0 && body.Qty > 0)
                    {
                        isValid = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Only rows that came from the excess-adv window are checked. With no such rows the method
        /// returns true. Rows whose Product is null are skipped without setting isValid. If every
        /// filtered row has a null Product, the result stays false. A row passes with Qty != 0, so
        /// negative quantities are accepted here.
        /// </summary>
        public bool DoBodyBarcodeGenrationValidation()
        {
            bool isValid = false;
            List<AccountingPOSBodyData> dt = _bodyDataSource.Where(x => x.FromExcessAdvWindow.Equals(true)).ToList();
            if (dt != null && dt.Count > 0)
            {
                foreach (AccountingPOSBodyData body in dt)
                {
                    if (body.Product != null)
                    {
                        if (body.Product.Id > 0 && body.Qty != 0)
                        {
                            MstBaseUnitData baseMst = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(body.Product.Id);
                            // The RMA count is checked only when EnableRMA is on and bvh accepts
                            // the product's IsSerialNoProduct value. Otherwise the row passes once
                            // it has a product and a non-zero quantity.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(baseMst.IsSerialNoProduct))
                            {
                                // Rows of the serial or manual kind with IsUnique equal to 1 need
                                // one RMA entry per unit. A Qty of 3 needs exactly 3 RMADataSource
                                // entries, and 2 fails. All other rows in this branch need exactly
                                // one RMA entry.
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(baseMst.IsSerialNoProduct) && body.IsUnique.Equals(1))
                                {
                                    if (body.Qty == body.RMADataSource.Count)
                                    {
                                        isValid = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (body.RMADataSource.Count == 1)
                                    {
                                        isValid = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            // Reaching this line means the RMA test did not return false, or was
                            // not needed, so the row counts as valid.
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return isValid;
        }
        /// <summary>
        /// Rows with Product.Id 0 or Qty 0 are skipped. Each remaining row must not exceed what is
        /// left on the invoice. If no row qualifies, or the list is empty, the result is false.
        /// </summary>
        public bool DoBodyTransactionValidationForAgainstInvoice()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AccountingPOSBodyData body in _bodyDataSource)
                {
                    if (body.Product.Id > 0 && body.Qty != 0)
                    {
                        // This is the quantity still returnable. With InvQty 10 and ReturnQty 7,
                        // the balance is 3. A Qty of 3 passes and a Qty of 4 returns false.
                        decimal balanceQty = body.InvQty - body.ReturnQty;
                        if (balanceQty >= body.Qty) isValid = true;
                        else return false;
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// An empty row list gives false in both modes. In edit mode the rule matches
        /// BodyValidation. Outside edit mode only typed-in rows are checked against the invoice
        /// balance.
        /// </summary>
        public bool DoBodyTransactionValidationForExcessAdv(bool editMode)
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                if (!editMode)
                {
                    foreach (AccountingPOSBodyData body in _bodyDataSource)
                    {
                        // Rows added from the excess-adv window or the search panel are accepted
                        // without a balance check. Other rows with a zero Id or zero quantity are
                        // skipped without changing isValid.
                        if (!body.FromExcessAdvWindow && !body.FromSearchPanel)
                        {
                            if (body.Product.Id > 0 && body.Qty != 0)
                            {
                                decimal balanceQty = body.InvQty - body.ReturnQty;
                                if (balanceQty >= body.Qty) isValid = true;
                                else return false;
                            }
                        }
                        else
                        {
                            isValid = true;
                        }
                    }
                }
                else
                {
                    // In edit mode every row must have a product and a positive quantity. The
                    // first row that fails returns false.
                    foreach (AccountingPOSBodyData body in _bodyDataSource)
                    {
                        if (body.Product.Id > 0 && body.Qty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// BillValue is not set by any method here, so its current value decides the result. Zero
        /// or negative fails.
        /// </summary>
        public bool BillValueValidation()
        {
                if (_summaryData.BillValue > 0) return true;
                else return false;
        }
        /// <summary>
        /// A loyalty account is required only when loyalty points are enabled and some value is
        /// being redeemed. Otherwise the check always passes.
        /// </summary>
        public bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_summaryData.RevRedeemValue > 0)
                {
                    if (_headerData.LoyalityAccount.Id == 0) { return false; }
                }
            }
            return true;
        }
        /// <summary>
        /// Without the DonotAllowCreditBillsInRetail option every bill passes. With it, the tenders
        /// must cover the whole bill.
        /// </summary>
        public bool CollectionValidation()
        {
            if (LoginUserOptions.DonotAllowCreditBillsInRetail)
            {
                decimal collectionValue;
                // A credit voucher amount counts only when it is positive, so a negative value is
                // left out rather than lowering the collection. For example, BillValue 500 with
                // Cash 300, Card 150, UPI 0 and credit voucher 50 collects 500 and passes.
                if (_summaryData.CreditVoucherAmount > 0)
                {
                    collectionValue = _summaryData.Cash + _summaryData.Card + _summaryData.UPI + _summaryData.CreditVoucherAmount;
                }
                else
                {
                    collectionValue = _summaryData.Cash + _summaryData.Card + _summaryData.UPI;
                }
                if (_summaryData.BillValue <= collectionValue)
                {
                    return true;
                }
            }
            else { return true; }
            return false;
        }
        public bool CollectionValidationForPOS()
        {
            if (_summaryData.CreditBill == 0)
            {
                // A non-credit bill must be fully covered by all tenders together: cash, card,
                // UPI, exchange, credit voucher, redemption, coupons, adjusted bills and gift
                // vouchers. For example, BillValue 1000 with Cash 600 and ExchangeAmount 400
                // passes, and Cash 599 fails.
                if (_summaryData.Cash + _summaryData.Card + _summaryData.UPI + _summaryData.ExchangeAmount + _summaryData.CreditVoucherAmount + _summaryData.RedimValue + _summaryData.CouponsAmount + _summaryData.Adjusted + _summaryData.GiftVoucherAmount >= _summaryData.BillValue)
                {
                    return true;
                }
                else return false;
            }
            else
            {
                // For a credit bill only BalanceTotal matters. It must be above zero, whatever was
                // tendered.
                if (_summaryData.BalanceTotal > 0)
                {
                    return true;
                }
                else return false;
            }
        }
        /// <summary>
        /// A gift voucher may not be worth more than the bill. A zero or negative amount skips the
        /// limit.
        /// </summary>
        public bool GiftVouchersAmountValidationForPOS()
        {
            if (_summaryData.GiftVoucherAmount > 0)
            {
                if (_summaryData.GiftVoucherAmount <= _summaryData.BillValue) return true; else return false;
            }
            else return true;
        }
        /// <summary>
        /// BalanceTotal plus Adjusted must reach the total of the row Adjustments.
        /// UpdateBillsAdjustmentsSummary sets Adjusted to that same sum, so after it runs the test
        /// comes down to BalanceTotal &gt;= 0. For example, BalanceTotal 0, Adjusted 200 and rows
        /// summing to 200 pass.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_summaryData.BalanceTotal + _summaryData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Each configured name maps to one field. The first empty field returns false. Names match
        /// exactly and are case-sensitive, and names without a case are ignored. "Size" is checked
        /// on the article entry (_articlesData), not on the header.
        /// </summary>
        public bool DoUserDefinedRequiredValidation()
        {
            if (_userDefinedRequiredList.Count > 0)
            {
                foreach (string s in _userDefinedRequiredList)
                {
                    switch (s)
                    {
                        case "Size":
                            if (_articlesData.Size.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Customer":
                            if (string.IsNullOrEmpty(_headerData.Customer))
                            {
                                return false;
                            }
                            break;
                        case "Mobile No":
                            if (string.IsNullOrEmpty(_headerData.MobileNo))
                            {
                                return false;
                            }
                            break;
                        case "Inst No":
                            if (string.IsNullOrEmpty(_headerData.InstNo))
                            {
                                return false;
                            }
                            break;
                        case "Inst Details":
                            if (string.IsNullOrEmpty(_headerData.InstDetails))
                            {
                                return false;
                            }
                            break;
                        case "Email":
                            if (string.IsNullOrEmpty(_headerData.Email))
                            {
                                return false;
                            }
                            break;

                        case "Ref Bill No":
                            if (string.IsNullOrEmpty(_headerData.RefBillNo))
                            {
                                return false;
                            }
                            break;
                        case "Ref Bill Date":
                            // RefBillDate is tested only for null, so any date value passes.
                            if (_headerData.RefBillDate == null)
                            {
                                return false;
                            }
                            break;
                        case "Remarks":
                            if (string.IsNullOrEmpty(_headerData.Remarks))
                            {
                                return false;
                            }
                            break;
                        case "Price List":
                            if (_headerData.PriceList.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Tax Class":
                            if (_headerData.TaxClass.Id == 0)
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// This version checks the article entry against _articleUserDefinedRequiredList. It looks
        /// for the key "SExecutive", while DoArticleUserDefinedRequiredValidationForShortageAdv
        /// looks for "Executive". A list holding only one of those keys checks the executive in
        /// just one of the two methods.
        /// </summary>
        public bool DoArticleUserDefinedRequiredValidation()
        {
            if (_articleUserDefinedRequiredList.Count > 0)
            {
                foreach (string s in _articleUserDefinedRequiredList)
                {
                    switch (s)
                    {
                        case "Size":
                            if (_articlesData.Size.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "SExecutive":
                            if (_articlesData.Executive.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Color":
                            if (_articlesData.Color.Id == 0)
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// The checks are the same as DoArticleUserDefinedRequiredValidation, except that the
        /// executive is required under the key "Executive".
        /// </summary>
        public bool DoArticleUserDefinedRequiredValidationForShortageAdv()
        {
            if (_articleUserDefinedRequiredList.Count > 0)
            {
                foreach (string s in _articleUserDefinedRequiredList)
                {
                    switch (s)
                    {
                        case "Size":
                            if (_articlesData.Size.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Executive":
                            if (_articlesData.Executive.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Color":
                            if (_articlesData.Color.Id == 0)
                            {
                                return false;
                            }
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// The check applies only when DoNotAllowNegativeStock is on. Non-inventory articles always
        /// pass. Which quantity is compared to Balance depends on what bvh returns for the
        /// product's IsSerialNoProduct value.
        /// </summary>
        public bool CheckNegativeStockValidation()
        {
            if (LoginUserOptions.DoNotAllowNegativeStock)
            {

                MstBaseUnitData baseMst = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_articlesData.Product.Id);

                // When bvh accepts the product, the entered Qty is compared directly. Otherwise
                // QtyInBase is used. For example, with Balance 10, QtyInBase 12 fails and
                // QtyInBase 10 passes.
                if (bvh.ValidationForAllBarcodeTypes(baseMst.IsSerialNoProduct))
                {
                    if (_articlesData.IsNonInventory || _articlesData.Qty <= _articlesData.Balance)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (_articlesData.IsNonInventory || _articlesData.QtyInBase <= _articlesData.Balance)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else return true;
        }
        /// <summary>
        /// This is the same logic as CheckNegativeStockValidation, but the quantity is compared
        /// with ReturnBalance instead of Balance.
        /// </summary>
        public bool CheckNegativeStockValidationForPOSReturns()
        {
            if (LoginUserOptions.DoNotAllowNegativeStock)
            {

                MstBaseUnitData baseMst = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_articlesData.Product.Id);

                if (bvh.ValidationForAllBarcodeTypes(baseMst.IsSerialNoProduct))
                {
                    if (_articlesData.IsNonInventory || _articlesData.Qty <= _articlesData.ReturnBalance)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (_articlesData.IsNonInventory || _articlesData.QtyInBase <= _articlesData.ReturnBalance)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else return true;
        }
        /// <summary>
        /// The return value is reversed from the name: true means the barcode is not on any row yet
        /// and may be added. An empty barcode skips the search and returns true. Matching uses
        /// exact, case-sensitive string equality.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (barCode != string.Empty)
            {
                if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                {
                    foreach (AccountingPOSBodyData body in _bodyDataSource)
                    {
                        if (body.Barcode.Equals(barCode))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Every total is summed again over all rows rather than updated step by step, so removing
        /// a row is reflected. An empty list sets each total to zero. BillValue, BillDisc and the
        /// tender amounts are not touched here.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _summaryData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            // The per-row bill discounts are kept in RowBillDiscSum. The summary BillDisc field is
            // set only by UpdatePOSReturnsBillDisc.
            _summaryData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _summaryData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _summaryData.GMD = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _summaryData.GMDInCC = _bodyDataSource.Sum(x => x.GMDInCC);
            _summaryData.Levy = _bodyDataSource.Sum(x => x.Levy);
            _summaryData.LevyInCC = _bodyDataSource.Sum(x => x.LevyInCC);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);
            _summaryData.MAssVal = _bodyDataSource.Sum(x => x.MAssVal);
            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _summaryData.MVAT = _bodyDataSource.Sum(x => x.MVAT);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.CSTInCC = _bodyDataSource.Sum(x => x.CSTInCC);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            _summaryData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            _summaryData.BillDiscAfterNet = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
            _summaryData.BillDiscAfterNetInCC = _bodyDataSource.Sum(x => x.BillDiscAfterNetInCC);
            _summaryData.FinalNet = _bodyDataSource.Sum(x => x.FinalNet);
            _summaryData.FinalNetInCC = _bodyDataSource.Sum(x => x.FinalNetInCC);
            _summaryData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _summaryData.AmountSaved = _bodyDataSource.Sum(x => x.AmountSaved);

        }

        /// <summary>
        /// Only the POS returns menu sets BillDisc, taking the total of the rows' BillDiscAfterNet.
        /// Other menus leave BillDisc as it was.
        /// </summary>
        public void UpdatePOSReturnsBillDisc()
        {
            if (_menuItemId == (int)MenuItemId.POS_Returns) _summaryData.BillDisc = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
        }
        /// <summary>
        /// Charges and deductions are summed separately from the same row list, so a row may add to
        /// both.
        /// </summary>
        public void UpdateChargesDeductionsData()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        /// <summary>
        /// CouponsAmount becomes the total of all coupon rows. It is one of the tenders counted in
        /// CollectionValidationForPOS.
        /// </summary>
        public void UpdateCouponsData()
        {
            _summaryData.CouponsAmount = _couponsDataSource.Sum(x => x.Total);
        }
        public void UpdateExchangeSummaryData()
        {
            // Rows are summed first and then rounded to a whole number, with halves rounded away
            // from zero. Rows of 100.3 and 149.2 give 249.5, which becomes 250. A total of -249.5
            // becomes -250.
            _summaryData.ExchangeAmount = Math.Round(_exchangebodyDataSource.Sum(x => x.FinalNet), 0, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// All three totals are summed again from the bills adjustments rows. AmountValidation
        /// compares Adjusted against the same Adjustments sum.
        /// </summary>
        public void UpdateBillsAdjustmentsSummary()
        {
            _summaryData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _summaryData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _summaryData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }

        /// <summary>
        /// Returns a Voucher element with one VoucherData child that holds the menu, series,
        /// number, user and a Status of 0.
        /// </summary>
        public XElement GetVoucherDataXElement(string vs, int voucherNo)
        {
            XElement voucherData = new XElement("Voucher");

            // VN is written as voucherNo + 1. The += changes only this method's copy of the int,
            // so the caller's variable is unchanged. For example, voucherNo 41 gives VN="42".
            XElement voucherDataElement = new XElement(
            "VoucherData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("VS", vs),
            new XAttribute("VN", voucherNo += 1),
            new XAttribute("UserId", _userId),
            new XAttribute("Status", 0)
        );
            voucherData.Add(voucherDataElement);
            return voucherData;
        }
    }
}
