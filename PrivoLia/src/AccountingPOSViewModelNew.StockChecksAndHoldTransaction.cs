/*
 * Checks point-of-sale rows against stock, duplicate and expiry rules, and builds the XML for
 * holding a transaction. All methods here work on the shared _bodyDataSource rows and the
 * _headerData and _summaryData fields. The stock, duplicate and expiry checks switch on through
 * LoginUserOptions flags and return a list or a bool for the caller to act on. The duplicate check
 * also writes row numbers, error markers and tooltips onto the rows. The two XML builders turn the
 * header and each body row into attribute-only elements, renumbering each row's RNo to its current
 * position as they go. The remaining methods write into shared state: credit vouchers into the
 * summary, copied voucher XML into header, body and customer values, and sales-order net totals
 * into bill adjustments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using BrivaVio;
using PrivoLia.TransactionsModel;
using System.Xml.XPath;
using TalleTor.FusilEnums;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region PrivoLia.ViewModel.AccountingPOSViewModelNew

        #region public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        /// <summary>
        /// Validating the negative balance for the selected products in search box
        /// </summary>
        /// <returns></returns>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            // if no negative balances then this list stays empty
            List<NegativeBalancesData> negativeBalancesEx = new List<NegativeBalancesData>();
            // With neither option on, no check runs and an empty list is returned; this method
            // treats either option alone exactly the same way.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {

                // Every row is checked, so a product entered on several rows is evaluated once per
                // row, but the result keeps only one entry per product name.
                foreach (AccountingPOSBodyDataNew _tempData in _bodyDataSource)
                {
                    // Non-inventory rows are skipped entirely: they get no Balance written and
                    // never appear in the result.
                    if (!_tempData.IsNonInventory)
                    {
                        decimal productBalance = 0.0M;
                        decimal pendingQty = 0.0M;
                        decimal productQty = 0.0M;
                        // The balance is read for the header's branch, location and storage bin,
                        // so changing those header values changes what every row is measured
                        // against.
                        productBalance = _tempData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _tempData.Product);
                        // The demand is found in one of two ways. When RMA is enabled and
                        // bvh.ValidationForAllBarcodeTypes accepts the row's IsSerialNoProduct
                        // value, only this row's Qty and PendingRaisedQty count. Otherwise
                        // QtyInBase and PendingRaisedQty are summed across every row with the same
                        // product id. Example: two rows of product 7 with QtyInBase 3 and 2
                        // against a balance of 4 give a demand of 5, so product 7 is reported even
                        // though each row alone fits.
                        if ((LoginUserOptions.EnableRMA) && (bvh.ValidationForAllBarcodeTypes(_tempData.IsSerialNoProduct)))
                        {
                            productQty = _tempData.Qty;
                            pendingQty = _tempData.PendingRaisedQty;
                        }
                        else
                        {
                            //excluding the product if have more items for balance checking                
                            productQty = (from x in _bodyDataSource where x.Product.Id.Equals(_tempData.Product.Id) select x.QtyInBase).Sum();
                            pendingQty = (from x in _bodyDataSource where x.Product.Id.Equals(_tempData.Product.Id) select x.PendingRaisedQty).Sum();
                        }

                        // The row's Balance starts as the raw balance; only the same-bin add-back
                        // below can change it.
                        _tempData.Balance = productBalance;

                        // When the selected bin equals EditBinId, the quantity already pending is
                        // added back. The row's Balance gets its own PendingRaisedQty, and the
                        // compared balance gets the pending figure chosen above. Example: balance
                        // 2, pending 3 and demand 5 give an adjusted balance of 5, which is not
                        // below 5, so nothing is reported.
                        if (((_headerData.StorageBin != null) && (_headerData.StorageBin.Id == _headerData.EditBinId)))
                        {
                            _tempData.Balance = _tempData.Balance + _tempData.PendingRaisedQty;
                            productBalance = productBalance + pendingQty;
                        }

                        //validating the negative balances

                        if ((!_tempData.IsNonInventory) && ((productBalance < 0) || (productBalance < productQty)))
                        {
                            // Reached when the balance after any add-back is negative or below the
                            // demand; a balance equal to the demand passes.
                            if (negativeBalancesEx != null)
                            {
                                // Entries are matched by product name, not id, so several rows of
                                // one product add a single entry, and the first row met supplies
                                // the description.
                                if (negativeBalancesEx.Where(x => x.Product.Equals(_tempData.Product.Name)).Count() == 0)
                                {
                                    NegativeBalancesData _tempObj = new NegativeBalancesData();
                                    _tempObj.Product = _tempData.Product.Name;
                                    _tempObj.Description = _tempData.Product.Description;
                                    negativeBalancesEx.Add(_tempObj);
                                }
                            }
                        }
                    }
                }
            }
            // An empty list means either no shortage was found or the check was switched off.
            return negativeBalancesEx;
        }
        #endregion

        #region public bool DoNotAllowDuplicateProductsInSales()
        /// <summary>
        /// Validating the duplicate for the selected products in search box
        /// </summary>
        /// <returns>true if no duplicates selected else false</returns>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            // Stays true unless at least one product id appears on more than one row; with the
            // option off, the rows are left untouched and true is returned.
            bool flag = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                // RNo is rewritten as the 1-based position in the current row order while looping,
                // so the tooltips below name rows as they are now ordered.
                int rNo = 0;
                foreach (AccountingPOSBodyDataNew _tempData in _bodyDataSource)
                {
                    rNo++;
                    _tempData.RNo = rNo;

                    // Collects every row with this product id in source order. The first of them
                    // is never after the current row, so its RNo is already set when the tooltip
                    // below reads it.
                    List<AccountingPOSBodyDataNew> _duplicateLst = _bodyDataSource.Where(x => x.Product.Id.Equals(_tempData.Product.Id)).ToList();
                    if ((_duplicateLst != null) && (_duplicateLst.Count() > 1))
                    {                        

                        // The first occurrence is cleared, and each later one gets a '*' marker
                        // and a tooltip naming the first row. Example: rows 1 and 3 hold product 5
                        // and row 2 holds product 9. Row 1 is cleared and row 3 is marked with
                        // rowNo 1, and the same group is written again when the loop reaches row
                        // 3.
                        for (int i = 0; i < (_duplicateLst.Count()); i++)
                        {                            
                           if (i == 0)
                            {
                                _duplicateLst[i].ErrorLabel = string.Empty;                                
                                _duplicateLst[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                _duplicateLst[i].ErrorLabel = "*";                                
                                _duplicateLst[i].ToolTip = "This Product already given in rowNo " + _duplicateLst[0].RNo.ToString();
                            }
                        }
                        // The loop does not stop at the first duplicate group, so every duplicate
                        // row in the grid gets its marker.
                        flag = false;
                    }
                    else
                    {
                        // Rows whose product is unique have any marker left from an earlier check
                        // cleared.
                        _tempData.ErrorLabel = string.Empty;                        
                        _tempData.ToolTip = string.Empty;
                    }
                }
            }
            else
                flag = true;

            return flag;
        }
        #endregion

        #region public XElement GetHeaderDataXElementForHoldTransaction()
        /// <summary>
        /// Getting the data from header data for making header Xelement 
        /// </summary>
        /// <returns>Header Xelement</returns>
        public XElement GetHeaderDataXElementForHoldTransaction()
        {
            // The header becomes a single HeaderData child inside a Header root, with every value
            // held as an attribute.
            XElement Xele = new XElement("Header");
            // The local named _headerData shadows the field of the same name, which is why the
            // field is read through this. in every attribute below. Each lookup whose .Id is read
            // (Branch, Party, SalesAccount, StorageBin and the rest) must be non-null, or building
            // the element throws a NullReferenceException. Cash, Card, Roundoff, AfterRoundoff,
            // BillDiscount, BillValue and Refund are fixed at zero. DueDate is today's local date
            // in yyyy-MM-dd form, not a header value.
            XElement _headerData = new XElement("HeaderData",
                                               new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.InventorySales)),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Date", this._headerData.DateAsString),
                                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("BranchId", this._headerData.Branch.Id),
                                               new XAttribute("LocationId", this._headerData.Location.Id),
                                               new XAttribute("WarehouseId", 0),
                                               new XAttribute("AccountId", this._headerData.Party.Id),
                                               new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id),
                                               new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                                               new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                                               new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                                               new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                                               new XAttribute("Cash", 0.00),
                                               new XAttribute("Card", 0.00),
                                               new XAttribute("Roundoff", 0.00),
                                               new XAttribute("AfterRoundoff", 0.00),
                                               new XAttribute("BillDiscount", 0.00),
                                               new XAttribute("BillValue", 0.00),
                                               new XAttribute("Refund", 0.00),
                                               new XAttribute("TaxTypeId", 0),
                                               new XAttribute("PriceListId", this._headerData.PriceList.Id),
                                               new XAttribute("AgentId", this._headerData.Agent.Id),
                                               new XAttribute("TransporterId", this._headerData.Transporter.Id),
                                               new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id),
                                               new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", this._headerData.Division.Id),
                                               new XAttribute("ProjectId", this._headerData.Scheme.Id),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", 0),
                                               new XAttribute("AreaId",this._headerData.CopyVNoTransId),
                                               new XAttribute("BeatId", 0.00),
                                               new XAttribute("RouteId",0),
                                                new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                                               new XAttribute("MRVNoId", 0),
                                               new XAttribute("RefBillNo", this._headerData.RefBillNo),
                                               new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                                               new XAttribute("LRNo", this._headerData.LRNo),
                                               new XAttribute("LRDate", this._headerData.LRDateAsString),
                                               new XAttribute("Customer", this._headerData.Customer),
                                               new XAttribute("MobileNo", this._headerData.MobileNo),
                                               new XAttribute("Email", this._headerData.Email),
                                               new XAttribute("DOB", this._headerData.DOBAsString),
                                               new XAttribute("Remarks", this._headerData.Remarks),
                                               new XAttribute("BillNo", string.Empty),
                                               new XAttribute("InstrumentNo", this._headerData.InstNo),
                                               new XAttribute("InstrumentDetails", this._headerData.InstDetails),
                                               new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id),
                                               new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                                               new XAttribute("ServiceTaxAccountId", 0),
                                               new XAttribute("BEDAccountId", this._headerData.ExSalesAccount.Id),
                                               new XAttribute("EdCessAccountId", 0),
                                               new XAttribute("SHEdCessAccountId", this._headerData.DiscStructure.Id),
                                               new XAttribute("Broker", this._headerData.Broker),
                                               new XAttribute("Waybill", this._headerData.Waybill),
                                               new XAttribute("Vehicle", this._headerData.Vehicle),
                                               new XAttribute("Driver", this._headerData.Driver),
                                               new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id),
                                               new XAttribute("CurrencyId", this._headerData.Currency.Id),
                                               new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                                               new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                                               new XAttribute("BinId", this._headerData.StorageBin.Id),
                                               new XAttribute("BRSStatus", string.Empty),
                                               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                               );

            // Several attribute names differ from the value they carry: AreaId holds
            // CopyVNoTransId, OrderVNoId holds Inclusive converted to an integer, ProjectId the
            // Scheme id, BEDAccountId the ExSalesAccount id and SHEdCessAccountId the
            // DiscStructure id. Moving a value here changes what is stored under that attribute
            // name.
            Xele.Add(_headerData);
            return Xele;
        }
        #endregion

        #region public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        /// <summary>
        /// Getting the data from body data for making products Xelement rowwise
        /// </summary>
        /// <returns>Products Xelement</returns>
        public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        {
            // Each body row becomes one ProductsData element under a Products root; an empty body
            // gives an empty Products element.
            XElement Xele = new XElement("Products");
            int rNo = 0;
            foreach (AccountingPOSBodyDataNew _tempData in _bodyDataSource)
            {
                // rNo is read before its increment, so it is below Count on every pass and each
                // row is written.
                if (rNo < this._bodyDataSource.Count)
                {
                    rNo++;
                    // RNo is overwritten with the row's 1-based position, and the output carries
                    // this same number in both RNo and RefRowNo.
                    _tempData.RNo = rNo;

                    // Location and bin come from the header, so every row is stored with the same
                    // LocationId and BinId. Many attribute names carry other row fields:
                    // WarehouseId holds ByProduct, AgentId RefProductRNo, TransporterId Scheme,
                    // DepartmentId FreeQtyGiven and ProjectId SchemeType. AreaId, BeatId and
                    // RouteId repeat Brand, Category and SubCategory. The BED, CustomsDuty and
                    // AddlDuty pairs hold MinRate/BillDisc, MaxRate/NLC and
                    // AddlCommissionRate/BillDiscAfterNet, and Narration2 and Narration3 hold
                    // PartNo2 and ConsignmentNo.
                    XElement _productsData = new XElement("ProductsData",
                                                                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.InventorySales)),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("RNo", rNo),
                                                                       new XAttribute("PendingId", 0),
                                                                       new XAttribute("ProductId", _tempData.Product.Id),
                                                                       new XAttribute("ContraAccountId", _tempData.SalesAccount.Id),
                                                                       new XAttribute("UnitId", _tempData.Unit.Id),
                                                                       new XAttribute("CF", _tempData.CF),
                                                                       new XAttribute("Qty", _tempData.Qty),
                                                                       new XAttribute("FreeUnitId", 0),
                                                                       new XAttribute("FreeCF", 0),
                                                                       new XAttribute("FreeQty", 0),
                                                                       new XAttribute("MRP", _tempData.MRP),
                                                                       new XAttribute("MRPAmount", _tempData.MRPAmount),
                                                                       new XAttribute("Rate", _tempData.Rate),
                                                                       new XAttribute("Gross", _tempData.Gross),
                                                                       new XAttribute("DiscRate", _tempData.DiscRate),
                                                                       new XAttribute("Disc", _tempData.Disc),
                                                                       new XAttribute("AddlDiscRate", _tempData.AddlDiscRate),
                                                                       new XAttribute("AddlDisc", _tempData.AddlDisc),
                                                                       new XAttribute("GrossMinusDisc", _tempData.GrossMinusDisc),
                                                                       new XAttribute("AssVal", _tempData.AssVal),
                                                                       new XAttribute("ServiceTaxRate", _tempData.STRate),
                                                                       new XAttribute("ServiceTax", _tempData.ST),
                                                                       new XAttribute("BEDRate", _tempData.MinRate),
                                                                       new XAttribute("BED", _tempData.BillDisc),
                                                                       new XAttribute("EdCessRate", _tempData.CessRate),
                                                                       new XAttribute("EdCess", _tempData.Cess),
                                                                       new XAttribute("SHEdCessRate", 0.00),
                                                                       new XAttribute("SHEdCess", 0.00),
                                                                       new XAttribute("CSTRate", _tempData.CSTRate),
                                                                       new XAttribute("CST", _tempData.CST),
                                                                       new XAttribute("VATRate", _tempData.VATRate),
                                                                       new XAttribute("VAT", _tempData.VAT),
                                                                       new XAttribute("Net", _tempData.Net),
                                                                       new XAttribute("LocationId", this._headerData.Location.Id),
                                                                       new XAttribute("WarehouseId", _tempData.ByProduct.Id),
                                                                       new XAttribute("AgentId", _tempData.RefProductRNo),
                                                                       new XAttribute("TransporterId", _tempData.Scheme.Id),
                                                                       new XAttribute("ExecutiveId", _tempData.Executive.Id),
                                                                       new XAttribute("DepartmentId", _tempData.FreeQtyGiven),
                                                                       new XAttribute("DivisionId", 0),
                                                                       new XAttribute("ProjectId", _tempData.SchemeType.Id),//schemetype
                                                                       new XAttribute("ProfitCentreId", 0),
                                                                       new XAttribute("CostCentreId", 0),
                                                                       new XAttribute("BinId", this._headerData.StorageBin.Id),
                                                                       new XAttribute("AreaId", _tempData.Brand.Id),
                                                                       new XAttribute("BeatId", _tempData.Category.Id),
                                                                       new XAttribute("RouteId", _tempData.SubCategory.Id),
                                                                       new XAttribute("LineInfo", _tempData.Barcode),
                                                                       new XAttribute("Barcode", _tempData.Barcode),
                                                                       new XAttribute("BatchId", 0),
                                                                       new XAttribute("SizeId", _tempData.Size.Id),
                                                                       new XAttribute("ColorId", _tempData.Color.Id),
                                                                       new XAttribute("BrandId", _tempData.Brand.Id),
                                                                       new XAttribute("CategoryId", _tempData.Category.Id),
                                                                       new XAttribute("SubCategoryId", _tempData.SubCategory.Id),
                                                                       new XAttribute("RefRowNo", _tempData.RNo),
                                                                       new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                       new XAttribute("Narration1", _tempData.Narration1),
                                                                       new XAttribute("Narration2", _tempData.PartNo2),
                                                                       new XAttribute("Narration3", _tempData.ConsignmentNo),
                                                                       new XAttribute("Narration4", _tempData.Narration4),
                                                                       new XAttribute("Narration5", _tempData.Narration5),
                                                                       new XAttribute("Date1", _tempData.ExpiryDateAsString),//ExpiryDate
                                                                       new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                       new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                       new XAttribute("CustomsDutyRate", _tempData.MaxRate),
                                                                       new XAttribute("CustomsDuty", _tempData.NLC),
                                                                       new XAttribute("AddlDutyRate", _tempData.AddlCommissionRate),
                                                                       new XAttribute("AddlDuty", _tempData.BillDiscAfterNet),
                                                                       new XAttribute("PartNo2", string.Empty),
                                                                       new XAttribute("TypeId", _tempData.Type.Id),
                                                                       new XAttribute("SubTypeId", _tempData.SubType.Id),
                                                                       new XAttribute("StyleId", _tempData.Style.Id),
                                                                       new XAttribute("VariantId", _tempData.Variant.Id),
                                                                       new XAttribute("MarginRate", _tempData.MarginPercentage),
                                                                       new XAttribute("SDiscRate", _tempData.SaleDiscPercentage),
                                                                       new XAttribute("RackId", _tempData.Rack.Id),
                                                                       new XAttribute("StyleNo", _tempData.StyleNo),
                                                                       new XAttribute("UPLUG", _tempData.UPLUG)
                                                                       );
                    // DueDate, Date2 and Date3 are stamped with today's date when the element is
                    // built, so holding the same rows on different days gives different values.
                    // LineInfo and Barcode both carry the row barcode.
                    Xele.Add(_productsData);
                }
            }
            return Xele;
        }
        #endregion
        #region public void AssignCreditVoucherAndAmountToSummaryField()

        /// <summary>
        /// Getting the credit voucher data from "_creditVoucherDataSource" and assigning to summary data
        /// </summary>
        public void AssignCreditVoucherAndAmountToSummaryField()
        {
            // A null or empty voucher list resets both summary fields, so old voucher data does
            // not outlive a call.
            if (_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0)
            {

                int _rowNo = 0;
                // The text is cleared before appending, so repeated calls rebuild it instead of
                // adding to the previous result.
                _summaryData.CreditVoucherNo = string.Empty;
                foreach (AccountingCreditVoucherData creditVoucher in _creditVoucherDataSource)
                {
                    _rowNo++;
                    // A comma follows every voucher except the last, giving for example A,B,C for
                    // three vouchers and just A for one.
                    if (_rowNo < _creditVoucherDataSource.Count)
                        _summaryData.CreditVoucherNo += creditVoucher.CreditVoucher + ",";
                    else
                        _summaryData.CreditVoucherNo += creditVoucher.CreditVoucher;
                }
                // The amount is a plain sum over the same list, separate from the text built
                // above.
                _summaryData.CreditVoucherAmount = _creditVoucherDataSource.Sum(x => x.CreditVoucherAmount);
            }
            else
            {
                _summaryData.CreditVoucherNo= string.Empty;
                _summaryData.CreditVoucherAmount = 0;
            }
        }
        #endregion


        #region public void FillingForMultipleCopyVNo(XElement Xele)
        /// <summary>
        /// Filling the multiple Products based on multiple VNos
        /// </summary>
        /// <param name="Xele"></param>
        public void FillingForMultipleCopyVNo(XElement Xele)
        {

            //header data fill

            HeaderFillingValuesForMultipleCopyVNo(Xele);
            //body data fill
            BodyFillingValuesMultipleCopyVno(Xele, false);

            //customers data fill
            CollectionValuesFillingProcessForCustomerDetailsForCopyVno(Xele);

            //summary data fill
            UpdateSummaryData();
            
        }

        #endregion

        #region public bool DoNotAllowExpiryStockForSearchPanel(long productId,DateTime expiryDate)
        /// <summary>
        /// Validating the expired stock if Barcode product is taking
        /// if(product having expiry data) 
        ///         and(this option is allowing expired stock of the product)
        ///                        then allow sales
        ///         else
        ///                       check expiry date with server date
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="expiryDate"></param>
        /// <returns></returns>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId,DateTime expiryDate)
        {
            // Returns true, meaning the sale is allowed, unless the option is on, the product
            // passes the bvh check and the expiry falls before the date from lh.GetServerDate().
            bool flag = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                var srvDate = lh.GetServerDate();
                // The product's base-unit record is loaded by id only to read IsSerialNoProduct;
                // the expiryDate argument, not this record, supplies the date that is checked.
                MstBaseUnitData barcodeAvailability = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(barcodeAvailability.IsSerialNoProduct))
                {
                    // Only the date parts are compared, so stock expiring on the same day as the
                    // server date still passes whatever its time. Products that fail the bvh check
                    // are never blocked here.
                    if (expiryDate.Date < srvDate.Date)
                        flag = false;
                }
            }
            return flag;
        }
        #endregion

        #region public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        /// <summary>
        /// Processing the data for Sales order adjustment menu
        /// for per voucher no based
        /// </summary>
        public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        {
            // When either the adjustment list or the body is empty, nothing changes and the
            // adjustments summary is not refreshed.
            if (_billsAdjustmentsDataSource.Count > 0 && _bodyDataSource.Count > 0)
            {
                foreach (BillsAdjustmentsData BillAdjust in _billsAdjustmentsDataSource)
                {
                    // Rows are tied to a voucher by PendingOrderVNo; a voucher with no matching
                    // rows keeps whatever Adjustments value it already had.
                    List<AccountingPOSBodyDataNew> lst = _bodyDataSource.Where(x => x.PendingOrderVNo.Equals(BillAdjust.VoucherNo)).ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        // The amount to apply is the net of every row from this voucher. It starts
                        // afresh for each voucher, so no remainder carries over to the next one.
                        decimal _netTotal = lst.Sum(x => x.Net);
                        decimal _frmOvrUsgAmt = 0;

                        _frmOvrUsgAmt = _netTotal;
                        // A net total of zero or below sets this voucher's adjustment to zero.
                        if (_frmOvrUsgAmt > 0)
                        {
                            decimal _amt = BillAdjust.Balance;
                            // The adjustment is the smaller of the net total and the voucher
                            // balance. Example: net 150 against balance 100 adjusts 100, net 60
                            // against 100 adjusts 60, and net 100 against 100 adjusts 100.
                            if (_frmOvrUsgAmt > _amt)
                            {
                                _frmOvrUsgAmt -= _amt;
                                BillAdjust.Adjustments = _amt;
                            }
                            else
                            {
                                if (_frmOvrUsgAmt == _amt)
                                    BillAdjust.Adjustments = _amt;
                                else
                                    BillAdjust.Adjustments = _frmOvrUsgAmt;
                                _frmOvrUsgAmt -= BillAdjust.Adjustments;
                            }
                        }
                        else
                            BillAdjust.Adjustments = 0;
                    }
                }
                // The summary is refreshed once, after every voucher has been adjusted.
                UpdateBillsAdjustmentsSummary();
            }
        }
        #endregion
        #endregion


    }
}
