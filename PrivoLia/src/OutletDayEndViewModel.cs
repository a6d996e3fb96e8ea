/*
 * Turns an outlet's day-end grid of product rows, one header record, one summary record and a list
 * of coupons into XML voucher sections. All of this state lives in a single view model. Callers
 * first fill the header and rows. They then refresh the footer totals with UpdateSummaryData and
 * UpdateCouponsData, check HeaderValidation and BodyValidation, and finally ask for the Header,
 * Products, Summary, Ledger, StockLedger, StockValuation, Collection, BodyTaxAccounts and Coupons
 * elements. There are three families of builders over the same state: the plain ones stamp the
 * stored _menuItemId and _transId, the ForPOS ones take a menu item, a transaction id and a row
 * list from the caller, and the ForOutput ones emit only wastage or internal-consumption
 * quantities for a chosen outward menu item. Most builders read the header's selected masters by
 * Id, so those selections must be non-null before an element is built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using BrivaVio;
using TalleTor;
using TalleTor.LandevelEnums;
using System.Windows.Controls;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// One instance holds one voucher being entered. The header, body and summary objects are
    /// created with a reference back to it. Every XML builder reads those same objects, so edits
    /// made to them are picked up by the next build without any copying step.
    /// </summary>
    public class OutletDayEndViewModel
    {
        /// <summary>
        /// Master-list source, used only while loading the selection lists during construction.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// The single header record. ClearingHeaderValues clears its fields in place rather than
        /// replacing it, so anything holding this reference sees the cleared values.
        /// </summary>
        public OutletDayEndHeaderData _headerData;
        public OutletDayEndBodyData _bodyData;
        /// <summary>
        /// The one summary object. It is also the only item in _footerDataSource, so the totals
        /// that UpdateSummaryData and UpdateCouponsData write here are what the footer collection
        /// exposes.
        /// </summary>
        public OutletDayEndSummaryData _footerData;

        /// <summary>
        /// Grid rows of the voucher. The plain builders, both validations and the footer totals
        /// iterate this collection, and ClearingTheTransactionValues empties it.
        /// </summary>
        public ObservableCollection<OutletDayEndBodyData> _bodyDataSource;
        /// <summary>
        /// Only ever holds _footerData, which the constructor adds; nothing in this class adds or
        /// removes other items.
        /// </summary>
        public ObservableCollection<OutletDayEndSummaryData> _footerDataSource;

        /// <summary>
        /// Coupon rows. UpdateCouponsData sums their Total into the footer, and both the coupon XML
        /// builder and the POS ledger builder walk this list.
        /// </summary>
        public List<CouponsBodyData> _couponsDataSource;

        /// <summary>
        /// Stamped on every element built by GetHeaderDataXElement, GetProductsDataXElementRowWise
        /// and GetSummaryDataXElement. It stays zero until a caller sets it.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// _transId is stamped by the plain builders and also goes into the DepartmentId attribute
        /// of the ForPOS and ForOutput headers, even though those headers take their own
        /// transaction id as an argument.
        /// </summary>
        public long _transId = 0, _pendingId = 0;
        /// <summary>
        /// Selection lists, all assigned in FillHeaderMasterDataByLoginSession: some are loaded
        /// from masters, the rest start as empty lists.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> PartyList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> CouponsAccountList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> UnitList;
        /// <summary>
        /// These three start as empty lists at declaration and are replaced with loaded lists
        /// during construction.
        /// </summary>
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();

        /// <summary>
        /// Order matters here. The list helper must exist before the master lists are loaded. The
        /// header, body and summary objects receive this view model so they can reach it. The
        /// summary object is added to its collection only after the masters are loaded.
        /// </summary>
        public OutletDayEndViewModel()
        {
            lh = new ListHelper();
            _headerData = new OutletDayEndHeaderData(this);
            _bodyData = new OutletDayEndBodyData(this);
            _footerData = new OutletDayEndSummaryData(this);
            _bodyDataSource = new ObservableCollection<OutletDayEndBodyData>();
            _footerDataSource = new ObservableCollection<OutletDayEndSummaryData>();
            _couponsDataSource = new List<CouponsBodyData>();

            // Reads through lh, which is why lh is created first in this constructor.
            FillHeaderMasterDataByLoginSession();

            // After this line the footer collection holds exactly one entry, the _footerData
            // reference itself, so later changes to _footerData show through the collection.
            _footerDataSource.Add(_footerData);
        }

        /// <summary>
        /// Unit, price list, location, tax class, currency, exchange-rate type and executive
        /// choices are loaded by master type through ListHelper. Branch, party, storage bin, sales
        /// account, cash account and product lists start empty here and are filled elsewhere, if at
        /// all.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            BranchList = new List<CommonMstData>();
            UnitList = lh.GetCommonMstDataList((int)MstTypeId.Unit);
            PartyList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();

            PriceListList = lh.GetCommonMstDataList((int)MstTypeId.PriceList);
            LocationList = lh.GetCommonMstDataList((int)MstTypeId.Location);
            TaxClassList = lh.GetCommonMstDataList((int)MstTypeId.TaxClass);

            ProductList = new List<CommonMstData>();
            // Coupon account choices come from the accounts master group through a different
            // ListHelper call than the single-type lists above.
            CouponsAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);

            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
        }

        /// <summary>
        /// Recomputes each footer total by summing the same property over every grid row; an empty
        /// grid gives zero for all of them. Call it after any row edit and before
        /// GetSummaryDataXElement, which reads these totals instead of summing the rows itself.
        /// Example: two rows with Net 120 and 80 leave footer Net at 200.
        /// </summary>
        public void UpdateSummaryData()
        {
            _footerData.OpeningBalance = _bodyDataSource.Sum(x => x.OpeningBalance);
            _footerData.StockIn = _bodyDataSource.Sum(x => x.StockIn);
            _footerData.StockOut = _bodyDataSource.Sum(x => x.StockOut);
            _footerData.WastageQty = _bodyDataSource.Sum(x => x.WastageQty);
            _footerData.InternalConsumption = _bodyDataSource.Sum(x => x.InternalConsumption);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.BalanceQty = _bodyDataSource.Sum(x => x.BalanceQty);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
        }

        /// <summary>
        /// Sets the footer coupon amount to the sum of the coupon rows' Total; for example, totals
        /// of 50 and 25 give 75. The POS ledger posts coupon entries only when this amount is
        /// positive, so call this after every coupon edit.
        /// </summary>
        public void UpdateCouponsData()
        {
            _footerData.CouponsAmount = _couponsDataSource.Sum(x => x.Total);
        }

        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            return true;
        }

        /// <summary>
        /// Prepares for a new entry. It resets the payment fields of the summary and the free-text
        /// header fields, then empties the body and coupon lists. Branch, location, account and
        /// other master selections are kept, so the next entry reuses them. Totals such as Gross
        /// and Net keep their old values until UpdateSummaryData runs over the now empty grid and
        /// sets them to zero.
        /// </summary>
        public void ClearingTheTransactionValues()
        {
            ClearingSummaryValues();
            ClearingHeaderValues();
            _bodyDataSource.Clear();
            _couponsDataSource.Clear();
        }
        /// <summary>
        /// Resets only the payment side of the summary: card, bill value, refund, cash and coupons
        /// amount. Quantity, tax and net totals are left untouched.
        /// </summary>
        private void ClearingSummaryValues()
        {
            _footerData.Card = 0;
            _footerData.BillValue = 0;
            _footerData.Refund = 0;
            _footerData.Cash = 0;
            _footerData.CouponsAmount = 0;
        }
        /// <summary>
        /// Text fields become empty strings and both reference dates become the current local time.
        /// Selected masters on the header are not changed.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Code = string.Empty;
            _headerData.Description = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.Email = string.Empty;
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.Waybill = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Broker = string.Empty;
        }

        /// <summary>
        /// Returns true only when the date text is non-empty and branch, location, storage bin,
        /// party, sales account, cash account and card account are all selected with positive Ids.
        /// Price list, agent, transporter, executive, tax class, currency and exchange-rate type
        /// are also dereferenced by the header builders but are not checked here, so they must be
        /// set by other means before building.
        /// </summary>
        public bool HeaderValidation()
        {
            // The null checks sit in their own condition, and && stops at the first failure, so
            // the Id tests below never dereference a missing selection.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null &&
                _headerData.Party != null && _headerData.SalesAccount != null && _headerData.CashAccount != null && _headerData.CardAccount != null)
            {
                // An Id of zero or less counts as nothing selected, so a placeholder entry with Id
                // 0 fails validation just like a null one.
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 &&
                    _headerData.Party.Id > 0 && _headerData.SalesAccount.Id > 0 && _headerData.CashAccount.Id > 0 && _headerData.CardAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as one row has a product with a positive Id and a positive stock
        /// out, wastage, internal consumption or balance quantity. It returns false for an empty
        /// grid or when no row qualifies. Every row it reaches must have a non-null Product,
        /// because Product.Id is read without a check. The condition matches the one in
        /// GetProductsDataXElementRowWise, so a true result here means that builder emits at least
        /// one row.
        /// </summary>
        public bool BodyValidation()
        {
            bool blnBodyValidation = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (OutletDayEndBodyData bGridBodyData in _bodyDataSource)
                {
                    if (bGridBodyData.Product.Id > 0 && ((bGridBodyData.StockOut > 0) || (bGridBodyData.WastageQty > 0) || (bGridBodyData.InternalConsumption > 0) || (bGridBodyData.BalanceQty > 0)))
                    {
                        blnBodyValidation = true;
                        return blnBodyValidation;
                    }
                    else
                    { blnBodyValidation = false; }
                }
            }
            return blnBodyValidation;
        }

        /// <summary>
        /// Wraps one header-data element inside a Header element and stamps it with the stored
        /// _menuItemId and _transId. The due date is always today's local date written as
        /// year-month-day text, whatever the entry date. Fields the day-end form does not collect,
        /// such as warehouse, department or route, are written as zero or empty.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement HeaderDataXElement = new XElement(CommonProc.Header);

            // The Inclusive and CardChecked flags pass through Convert.ToInt32, which gives 1 for
            // true and 0 for false, and ride in the OrderVNoId and MRVNoId attributes. The storage
            // bin is written under the literal name "BinId" rather than a CommonProc constant. Any
            // null selection read here throws a NullReferenceException while the element is being
            // built.
            XElement HeaderData = new XElement(CommonProc.XHeaderData,
                new XAttribute(CommonProc.XMenuItemId, _menuItemId),
                new XAttribute(CommonProc.XTransId, _transId),
                new XAttribute(CommonProc.XDate, _headerData.DateAsString),
                new XAttribute(CommonProc.XDueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute(CommonProc.XBranchId, _headerData.Branch.Id),
                new XAttribute(CommonProc.XLocationId, _headerData.Location.Id),
                new XAttribute(CommonProc.XWarehouseId, 0),
                new XAttribute(CommonProc.XAccountId, _headerData.Party.Id),
                new XAttribute(CommonProc.XContraAccountId, _headerData.SalesAccount.Id),
                new XAttribute(CommonProc.XVATAccountId, 0),
                new XAttribute(CommonProc.XRoundoffAccountId, 0),
                new XAttribute(CommonProc.XCashAccountId, _headerData.CashAccount.Id),
                new XAttribute(CommonProc.XCardAccountId, _headerData.CardAccount.Id),
                new XAttribute(CommonProc.XCash, _footerData.Cash),
                new XAttribute(CommonProc.XCard, _footerData.Card),
                new XAttribute(CommonProc.XRoundoff, 0),
                new XAttribute(CommonProc.XAfterRoundoff, 0),
                new XAttribute(CommonProc.XBillDiscount, 0),
                new XAttribute(CommonProc.XBillValue, _footerData.BillValue),
                new XAttribute(CommonProc.XRefund, _footerData.Refund),
                new XAttribute(CommonProc.XTaxTypeId, 0),
                new XAttribute(CommonProc.XPriceListId, _headerData.PriceList.Id),
                new XAttribute(CommonProc.XAgentId, _headerData.Agent.Id),
                new XAttribute(CommonProc.XTransporterId, _headerData.Transporter.Id),
                new XAttribute(CommonProc.XVoucherTypeId, 0),
                new XAttribute(CommonProc.XExecutiveId, _headerData.Executive.Id),
                new XAttribute(CommonProc.XDepartmentId, 0),
                new XAttribute(CommonProc.XDivisionId, 0),
                new XAttribute(CommonProc.XProjectId, 0),
                new XAttribute(CommonProc.XProfitCentreId, 0),
                new XAttribute(CommonProc.XCostCentreId, 0),
                new XAttribute(CommonProc.XAreaId, 0),
                new XAttribute(CommonProc.XBeatId, 0),
                new XAttribute(CommonProc.XRouteId, 0),
                new XAttribute(CommonProc.XOrderVNoId, System.Convert.ToInt32(_footerData.Inclusive)),
                new XAttribute(CommonProc.XMRVNoId, System.Convert.ToInt32(_headerData.CardChecked)),
                new XAttribute(CommonProc.XRefBillNo, _headerData.RefBillNo),
                new XAttribute(CommonProc.XRefBillDate, _headerData.RefBillDateAsString),
                new XAttribute(CommonProc.XLRNo, _headerData.LRNo),
                new XAttribute(CommonProc.XLRDate, _headerData.LRDateAsString),
                new XAttribute(CommonProc.XCustomer, _headerData.Customer),
                new XAttribute(CommonProc.XMobileNo, _headerData.MobileNo),
                new XAttribute(CommonProc.XEmail, _headerData.Email),
                new XAttribute(CommonProc.XDOB, string.Empty),
                new XAttribute(CommonProc.XRemarks, _headerData.Remarks),
                new XAttribute(CommonProc.XBillNo, string.Empty),
                new XAttribute(CommonProc.XInstrumentNo, string.Empty),
                new XAttribute(CommonProc.XInstrumentDetails, string.Empty),
                new XAttribute(CommonProc.XCSTAccountId, 0),
                new XAttribute(CommonProc.XTaxClassId, _headerData.TaxClass.Id),
                new XAttribute(CommonProc.XServiceTaxAccountId, 0),
                new XAttribute(CommonProc.XBEDAccountId, 0),
                new XAttribute(CommonProc.XEdCessAccountId, 0),
                new XAttribute(CommonProc.XSHEdCessAccountId, 0),
                new XAttribute(CommonProc.XBroker, _headerData.Broker),
                new XAttribute(CommonProc.XWaybill, _headerData.Waybill),
                new XAttribute(CommonProc.XVehicle, _headerData.Vehicle),
                new XAttribute(CommonProc.XDriver, _headerData.Driver),
                new XAttribute(CommonProc.XCreditVoucherAmount, 0),
                new XAttribute(CommonProc.XRedimValue, 0),
                new XAttribute(CommonProc.XLoyalityAccId, 0),
                new XAttribute(CommonProc.XExchangeAmount, 0),
                new XAttribute(CommonProc.XCurrencyId, _headerData.Currency.Id),
                new XAttribute(CommonProc.XExchangeRateTypeId, _headerData.ExchangeRateType.Id),
                new XAttribute(CommonProc.XExchangeRate, _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute(CommonProc.XBRSStatus, string.Empty),
                new XAttribute(CommonProc.XBRSClearDate, LoginUserSession._defaultDate)
            );
            // The header-data element is the only child, so readers find the attributes one level
            // below the Header element.
            HeaderDataXElement.Add(HeaderData);
            return HeaderDataXElement;
        }
        /// <summary>
        /// Emits one product element per grid row that passes the same test as BodyValidation. Rows
        /// are numbered 1, 2, 3 in grid order, and each number is written back into the row's RNo.
        /// Example: row A has stock out 2, row B is all zero and row C has wastage 1; A gets 1, C
        /// gets 2, and B is skipped and keeps whatever RNo it had before.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement ProductsData = new XElement(CommonProc.Products);
            // Counts only emitted rows, so skipped rows leave no gaps in the numbering.
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in _bodyDataSource)
            {
                if (bGridBodyData.Product.Id > 0 && ((bGridBodyData.StockOut > 0) || (bGridBodyData.WastageQty > 0) || (bGridBodyData.InternalConsumption > 0) || (bGridBodyData.BalanceQty > 0)))
                {
                    RNo += 1;
                    // The number is stored before the element is built because the RefRowNo
                    // attribute below reads it back from the row.
                    bGridBodyData.RNo = RNo;
                    // The quantity attribute carries StockOut. Other day-end figures ride in tax
                    // and duty slots: BED carries BalanceQty, AddlDutyRate carries OpeningBalance,
                    // AddlDuty carries StockIn, MarginRate carries WastageQty, SDiscRate carries
                    // InternalConsumption, BEDRate carries MinRate, CustomsDutyRate carries
                    // MaxRate and CustomsDuty carries NLC. Anything reading these elements back
                    // must map them the same way. Location and bin come from the header, so every
                    // row shares them.
                    XElement ProductData = new XElement(CommonProc.XProductsData,
                        new XAttribute(CommonProc.XMenuItemId, _menuItemId),
                        new XAttribute(CommonProc.XTransId, _transId),
                        new XAttribute(CommonProc.XRNo, RNo),
                        new XAttribute(CommonProc.XPendingId, 0),
                        new XAttribute(CommonProc.XProductId, bGridBodyData.Product.Id),
                        new XAttribute(CommonProc.XContraAccountId, bGridBodyData.SalesAccount.Id),
                        new XAttribute(CommonProc.XUnitId, bGridBodyData.Unit.Id),
                        new XAttribute(CommonProc.XCF, bGridBodyData.CF),
                        new XAttribute(CommonProc.XQty, bGridBodyData.StockOut),
                        new XAttribute(CommonProc.XFreeUnitId, 0),
                        new XAttribute(CommonProc.XFreeCF, 0),
                        new XAttribute(CommonProc.XFreeQty, 0),
                        new XAttribute(CommonProc.XMRP, bGridBodyData.MRP),
                        new XAttribute(CommonProc.XMRPAmount, bGridBodyData.MRPAmount),
                        new XAttribute(CommonProc.XRate, bGridBodyData.Rate),
                        new XAttribute(CommonProc.XGross, bGridBodyData.Gross),
                        new XAttribute(CommonProc.XDiscRate, bGridBodyData.DiscRate),
                        new XAttribute(CommonProc.XDisc, bGridBodyData.Disc),
                        new XAttribute(CommonProc.XAddlDiscRate, 0),
                        new XAttribute(CommonProc.XAddlDisc, 0),
                        new XAttribute(CommonProc.XGrossMinusDisc, bGridBodyData.GrossMinusDisc),
                        new XAttribute(CommonProc.XAssVal, bGridBodyData.AssVal),
                        new XAttribute(CommonProc.XServiceTaxRate, bGridBodyData.STRate),
                        new XAttribute(CommonProc.XServiceTax, bGridBodyData.ST),
                        new XAttribute(CommonProc.XBEDRate, bGridBodyData.MinRate),
                        new XAttribute(CommonProc.XBED, bGridBodyData.BalanceQty),
                        new XAttribute(CommonProc.XEdCessRate, bGridBodyData.CessRate),
                        new XAttribute(CommonProc.XEdCess, bGridBodyData.Cess),
                        new XAttribute(CommonProc.XSHEdCessRate, 0),
                        new XAttribute(CommonProc.XSHEdCess, 0),
                        new XAttribute(CommonProc.XCSTRate, bGridBodyData.CSTRate),
                        new XAttribute(CommonProc.XCST, bGridBodyData.CST),
                        new XAttribute(CommonProc.XVATRate, bGridBodyData.VATRate),
                        new XAttribute(CommonProc.XVAT, bGridBodyData.VAT),
                        new XAttribute(CommonProc.XNet, bGridBodyData.Net),
                        new XAttribute(CommonProc.XLocationId, _headerData.Location.Id),
                        new XAttribute(CommonProc.XWarehouseId, 0),
                        new XAttribute(CommonProc.XAgentId, 0),
                        new XAttribute(CommonProc.XTransporterId, 0),
                        new XAttribute(CommonProc.XExecutiveId, 0),
                        new XAttribute(CommonProc.XDepartmentId, 0),
                        new XAttribute(CommonProc.XDivisionId, 0),
                        new XAttribute(CommonProc.XProjectId, 0),
                        new XAttribute(CommonProc.XProfitCentreId, 0),
                        new XAttribute(CommonProc.XCostCentreId, 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute(CommonProc.XAreaId, 0),
                        new XAttribute(CommonProc.XBeatId, 0),
                        new XAttribute(CommonProc.XRouteId, 0),
                        new XAttribute(CommonProc.XLineInfo, bGridBodyData.LineInfo),
                        new XAttribute(CommonProc.XBarcode, string.Empty),
                        new XAttribute(CommonProc.XBatchId, 0),
                        new XAttribute(CommonProc.XSizeId, 0),
                        new XAttribute(CommonProc.XColorId, 0),
                        new XAttribute(CommonProc.XBrandId, 0),
                        new XAttribute(CommonProc.XCategoryId, 0),
                        new XAttribute(CommonProc.XSubCategoryId, 0),
                        new XAttribute(CommonProc.XRefRowNo, bGridBodyData.RNo),
                        new XAttribute(CommonProc.XDueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XNarration1, bGridBodyData.Narration1),
                        new XAttribute(CommonProc.XNarration2, string.Empty),
                        new XAttribute(CommonProc.XNarration3, string.Empty),
                        new XAttribute(CommonProc.XNarration4, bGridBodyData.Narration4),
                        new XAttribute(CommonProc.XNarration5, bGridBodyData.Narration5),
                        new XAttribute(CommonProc.XDate1, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XDate2, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XDate3, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XCustomsDutyRate, bGridBodyData.MaxRate),
                        new XAttribute(CommonProc.XCustomsDuty, bGridBodyData.NLC),
                        new XAttribute(CommonProc.XAddlDutyRate, bGridBodyData.OpeningBalance),
                        new XAttribute(CommonProc.XAddlDuty, bGridBodyData.StockIn),
                        new XAttribute(CommonProc.XTypeId, 0),
                        new XAttribute(CommonProc.XSubTypeId, 0),
                        new XAttribute(CommonProc.XStyleId, 0),
                        new XAttribute(CommonProc.XVariantId, 0),
                        new XAttribute(CommonProc.XMarginRate, bGridBodyData.WastageQty),
                        new XAttribute(CommonProc.XSDiscRate, bGridBodyData.InternalConsumption),
                        new XAttribute(CommonProc.XRackId, 0),
                        new XAttribute(CommonProc.XStyleNo, string.Empty),
                        new XAttribute(CommonProc.XUPLUG, 0)
                    );
                    ProductsData.Add(ProductData);
                }
            }
            // When no row qualifies, the result is an empty Products element, not null.
            return ProductsData;
        }
        /// <summary>
        /// Built from the footer totals, so UpdateSummaryData must run first or stale totals are
        /// written. Payment is Cash plus Card, and Balance is BillValue minus that payment.
        /// Example: bill 1000, cash 600 and card 300 give payment 900 and balance 100. Quantity,
        /// assessable value and gross-minus-discount are written as zero.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement SummaryDataXElement = new XElement(CommonProc.Summary);

            XElement SummaryData = new XElement(CommonProc.XSummaryData,
                new XAttribute(CommonProc.XMenuItemId, _menuItemId),
                new XAttribute(CommonProc.XTransId, _transId),
                new XAttribute(CommonProc.XQty, 0),
                new XAttribute(CommonProc.XQtyInBase, 0),
                new XAttribute(CommonProc.XGross, _footerData.Gross),
                new XAttribute(CommonProc.XDisc, _footerData.Disc),
                new XAttribute(CommonProc.XAddlDisc, 0),
                new XAttribute(CommonProc.XGrossMinusDisc, 0),
                new XAttribute(CommonProc.XAssVal, 0),
                new XAttribute(CommonProc.XServiceTax, _footerData.ST),
                new XAttribute(CommonProc.XBED, 0),
                new XAttribute(CommonProc.XEdCess, _footerData.Cess),
                new XAttribute(CommonProc.XSHEdCess, 0),
                new XAttribute(CommonProc.XCST, _footerData.CST),
                new XAttribute(CommonProc.XVAT, _footerData.VAT),
                new XAttribute(CommonProc.XAddlVAT, 0),
                new XAttribute(CommonProc.XNet, _footerData.Net),
                new XAttribute(CommonProc.XCharges, 0),
                new XAttribute(CommonProc.XDeductions, 0),
                new XAttribute(CommonProc.XRoundoffTypeId, 0),
                new XAttribute(CommonProc.XRoundoff, 0),
                new XAttribute(CommonProc.XBillValue, _footerData.BillValue),
                new XAttribute(CommonProc.XAdjusted, 0),
                new XAttribute(CommonProc.XPayment, _footerData.Cash + _footerData.Card),
                new XAttribute(CommonProc.XBalance, _footerData.BillValue - (_footerData.Cash + _footerData.Card)),
                new XAttribute(CommonProc.XBillDiscRate, 0),
                new XAttribute(CommonProc.XBillDisc, 0),
                new XAttribute(CommonProc.XTDS, 0),
                new XAttribute(CommonProc.XOtherCosts, 0)
            );
            // The summary-data element is the only child of the Summary element.
            SummaryDataXElement.Add(SummaryData);
            return SummaryDataXElement;
        }

        /// <summary>
        /// Matches GetHeaderDataXElement except in three places. The menu item and transaction id
        /// come from the arguments. DepartmentId carries the stored _transId. BEDAccountId carries
        /// the header's sales account id instead of zero. As a result, the POS voucher records the
        /// day-end transaction id alongside its own.
        /// </summary>
        public XElement GetHeaderDataXElementForPOS(int posMenuItemId, long posTransId)
        {
            XElement HeaderDataXElement = new XElement(CommonProc.Header);

            XElement HeaderData = new XElement(CommonProc.XHeaderData,
                new XAttribute(CommonProc.XMenuItemId, posMenuItemId),
                new XAttribute(CommonProc.XTransId, posTransId),
                new XAttribute(CommonProc.XDate, _headerData.DateAsString),
                new XAttribute(CommonProc.XDueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute(CommonProc.XBranchId, _headerData.Branch.Id),
                new XAttribute(CommonProc.XLocationId, _headerData.Location.Id),
                new XAttribute(CommonProc.XWarehouseId, 0),
                new XAttribute(CommonProc.XAccountId, _headerData.Party.Id),
                new XAttribute(CommonProc.XContraAccountId, _headerData.SalesAccount.Id),
                new XAttribute(CommonProc.XVATAccountId, 0),
                new XAttribute(CommonProc.XRoundoffAccountId, 0),
                new XAttribute(CommonProc.XCashAccountId, _headerData.CashAccount.Id),
                new XAttribute(CommonProc.XCardAccountId, _headerData.CardAccount.Id),
                new XAttribute(CommonProc.XCash, _footerData.Cash),
                new XAttribute(CommonProc.XCard, _footerData.Card),
                new XAttribute(CommonProc.XRoundoff, 0),
                new XAttribute(CommonProc.XAfterRoundoff, 0),
                new XAttribute(CommonProc.XBillDiscount, 0),
                new XAttribute(CommonProc.XBillValue, _footerData.BillValue),
                new XAttribute(CommonProc.XRefund, _footerData.Refund),
                new XAttribute(CommonProc.XTaxTypeId, 0),
                new XAttribute(CommonProc.XPriceListId, _headerData.PriceList.Id),
                new XAttribute(CommonProc.XAgentId, _headerData.Agent.Id),
                new XAttribute(CommonProc.XTransporterId, _headerData.Transporter.Id),
                new XAttribute(CommonProc.XVoucherTypeId, 0),
                new XAttribute(CommonProc.XExecutiveId, _headerData.Executive.Id),
                new XAttribute(CommonProc.XDepartmentId, _transId),
                new XAttribute(CommonProc.XDivisionId, 0),
                new XAttribute(CommonProc.XProjectId, 0),
                new XAttribute(CommonProc.XProfitCentreId, 0),
                new XAttribute(CommonProc.XCostCentreId, 0),
                new XAttribute(CommonProc.XAreaId, 0),
                new XAttribute(CommonProc.XBeatId, 0),
                new XAttribute(CommonProc.XRouteId, 0),
                new XAttribute(CommonProc.XOrderVNoId, System.Convert.ToInt32(_footerData.Inclusive)),
                new XAttribute(CommonProc.XMRVNoId, System.Convert.ToInt32(_headerData.CardChecked)),
                new XAttribute(CommonProc.XRefBillNo, _headerData.RefBillNo),
                new XAttribute(CommonProc.XRefBillDate, _headerData.RefBillDateAsString),
                new XAttribute(CommonProc.XLRNo, _headerData.LRNo),
                new XAttribute(CommonProc.XLRDate, _headerData.LRDateAsString),
                new XAttribute(CommonProc.XCustomer, _headerData.Customer),
                new XAttribute(CommonProc.XMobileNo, _headerData.MobileNo),
                new XAttribute(CommonProc.XEmail, _headerData.Email),
                new XAttribute(CommonProc.XDOB, string.Empty),
                new XAttribute(CommonProc.XRemarks, _headerData.Remarks),
                new XAttribute(CommonProc.XBillNo, string.Empty),
                new XAttribute(CommonProc.XInstrumentNo, string.Empty),
                new XAttribute(CommonProc.XInstrumentDetails, string.Empty),
                new XAttribute(CommonProc.XCSTAccountId, 0),
                new XAttribute(CommonProc.XTaxClassId, _headerData.TaxClass.Id),
                new XAttribute(CommonProc.XServiceTaxAccountId, 0),
                new XAttribute(CommonProc.XBEDAccountId, _headerData.SalesAccount.Id),
                new XAttribute(CommonProc.XEdCessAccountId, 0),
                new XAttribute(CommonProc.XSHEdCessAccountId, 0),
                new XAttribute(CommonProc.XBroker, _headerData.Broker),
                new XAttribute(CommonProc.XWaybill, _headerData.Waybill),
                new XAttribute(CommonProc.XVehicle, _headerData.Vehicle),
                new XAttribute(CommonProc.XDriver, _headerData.Driver),
                new XAttribute(CommonProc.XCreditVoucherAmount, 0),
                new XAttribute(CommonProc.XRedimValue, 0),
                new XAttribute(CommonProc.XLoyalityAccId, 0),
                new XAttribute(CommonProc.XExchangeAmount, 0),
                new XAttribute(CommonProc.XCurrencyId, _headerData.Currency.Id),
                new XAttribute(CommonProc.XExchangeRateTypeId, _headerData.ExchangeRateType.Id),
                new XAttribute(CommonProc.XExchangeRate, _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute(CommonProc.XBRSStatus, string.Empty),
                new XAttribute(CommonProc.XBRSClearDate, LoginUserSession._defaultDate)
            );
            // As in the other header builders, a single header-data child goes under the Header
            // element.
            HeaderDataXElement.Add(HeaderData);
            return HeaderDataXElement;
        }
        /// <summary>
        /// Keeps only rows with a product and StockOut above zero, so rows that hold only wastage,
        /// consumption or balance quantities are left out. Numbering starts at 1 and is written
        /// back into each kept row's RNo. Compared with the plain products builder, BED,
        /// AddlDutyRate, MarginRate and SDiscRate are fixed at zero, while AddlDuty still carries
        /// StockIn.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement ProductsData = new XElement(CommonProc.Products);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in posBodyList)
            {
                // Stricter than the plain builder's test: a row with only wastage 2 and no stock
                // out is emitted there but not here.
                if (bGridBodyData.Product.Id > 0 && bGridBodyData.StockOut > 0)
                {
                    RNo += 1;
                    // Changes the RNo of row objects from posBodyList. If those same objects also
                    // sit in _bodyDataSource, the grid's row numbers change too.
                    bGridBodyData.RNo = RNo;
                    // The quantity is StockOut in the row's entered unit, with CF sent alongside
                    // so the reader can convert it to the base unit.
                    XElement ProductData = new XElement(CommonProc.XProductsData,
                        new XAttribute(CommonProc.XMenuItemId, posMenuItemId),
                        new XAttribute(CommonProc.XTransId, posTransId),
                        new XAttribute(CommonProc.XRNo, RNo),
                        new XAttribute(CommonProc.XPendingId, 0),
                        new XAttribute(CommonProc.XProductId, bGridBodyData.Product.Id),
                        new XAttribute(CommonProc.XContraAccountId, bGridBodyData.SalesAccount.Id),
                        new XAttribute(CommonProc.XUnitId, bGridBodyData.Unit.Id),
                        new XAttribute(CommonProc.XCF, bGridBodyData.CF),
                        new XAttribute(CommonProc.XQty, bGridBodyData.StockOut),
                        new XAttribute(CommonProc.XFreeUnitId, 0),
                        new XAttribute(CommonProc.XFreeCF, 0),
                        new XAttribute(CommonProc.XFreeQty, 0),
                        new XAttribute(CommonProc.XMRP, bGridBodyData.MRP),
                        new XAttribute(CommonProc.XMRPAmount, bGridBodyData.MRPAmount),
                        new XAttribute(CommonProc.XRate, bGridBodyData.Rate),
                        new XAttribute(CommonProc.XGross, bGridBodyData.Gross),
                        new XAttribute(CommonProc.XDiscRate, bGridBodyData.DiscRate),
                        new XAttribute(CommonProc.XDisc, bGridBodyData.Disc),
                        new XAttribute(CommonProc.XAddlDiscRate, 0),
                        new XAttribute(CommonProc.XAddlDisc, 0),
                        new XAttribute(CommonProc.XGrossMinusDisc, bGridBodyData.GrossMinusDisc),
                        new XAttribute(CommonProc.XAssVal, bGridBodyData.AssVal),
                        new XAttribute(CommonProc.XServiceTaxRate, bGridBodyData.STRate),
                        new XAttribute(CommonProc.XServiceTax, bGridBodyData.ST),
                        new XAttribute(CommonProc.XBEDRate, bGridBodyData.MinRate),
                        new XAttribute(CommonProc.XBED, 0),
                        new XAttribute(CommonProc.XEdCessRate, bGridBodyData.CessRate),
                        new XAttribute(CommonProc.XEdCess, bGridBodyData.Cess),
                        new XAttribute(CommonProc.XSHEdCessRate, 0),
                        new XAttribute(CommonProc.XSHEdCess, 0),
                        new XAttribute(CommonProc.XCSTRate, bGridBodyData.CSTRate),
                        new XAttribute(CommonProc.XCST, bGridBodyData.CST),
                        new XAttribute(CommonProc.XVATRate, bGridBodyData.VATRate),
                        new XAttribute(CommonProc.XVAT, bGridBodyData.VAT),
                        new XAttribute(CommonProc.XNet, bGridBodyData.Net),
                        new XAttribute(CommonProc.XLocationId, _headerData.Location.Id),
                        new XAttribute(CommonProc.XWarehouseId, 0),
                        new XAttribute(CommonProc.XAgentId, 0),
                        new XAttribute(CommonProc.XTransporterId, 0),
                        new XAttribute(CommonProc.XExecutiveId, 0),
                        new XAttribute(CommonProc.XDepartmentId, 0),
                        new XAttribute(CommonProc.XDivisionId, 0),
                        new XAttribute(CommonProc.XProjectId, 0),
                        new XAttribute(CommonProc.XProfitCentreId, 0),
                        new XAttribute(CommonProc.XCostCentreId, 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute(CommonProc.XAreaId, 0),
                        new XAttribute(CommonProc.XBeatId, 0),
                        new XAttribute(CommonProc.XRouteId, 0),
                        new XAttribute(CommonProc.XLineInfo, bGridBodyData.LineInfo),
                        new XAttribute(CommonProc.XBarcode, string.Empty),
                        new XAttribute(CommonProc.XBatchId, 0),
                        new XAttribute(CommonProc.XSizeId, 0),
                        new XAttribute(CommonProc.XColorId, 0),
                        new XAttribute(CommonProc.XBrandId, 0),
                        new XAttribute(CommonProc.XCategoryId, 0),
                        new XAttribute(CommonProc.XSubCategoryId, 0),
                        new XAttribute(CommonProc.XRefRowNo, bGridBodyData.RNo),
                        new XAttribute(CommonProc.XDueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XNarration1, bGridBodyData.Narration1),
                        new XAttribute(CommonProc.XNarration2, string.Empty),
                        new XAttribute(CommonProc.XNarration3, string.Empty),
                        new XAttribute(CommonProc.XNarration4, bGridBodyData.Narration4),
                        new XAttribute(CommonProc.XNarration5, bGridBodyData.Narration5),
                        new XAttribute(CommonProc.XDate1, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XDate2, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XDate3, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XCustomsDutyRate, bGridBodyData.MaxRate),
                        new XAttribute(CommonProc.XCustomsDuty, bGridBodyData.NLC),
                        new XAttribute(CommonProc.XAddlDutyRate, 0),
                        new XAttribute(CommonProc.XAddlDuty, bGridBodyData.StockIn),
                        new XAttribute(CommonProc.XTypeId, 0),
                        new XAttribute(CommonProc.XSubTypeId, 0),
                        new XAttribute(CommonProc.XStyleId, 0),
                        new XAttribute(CommonProc.XVariantId, 0),
                        new XAttribute(CommonProc.XMarginRate, 0),
                        new XAttribute(CommonProc.XSDiscRate, 0),
                        new XAttribute(CommonProc.XRackId, 0),
                        new XAttribute(CommonProc.XStyleNo, string.Empty),
                        new XAttribute(CommonProc.XUPLUG, 0)
                    );
                    ProductsData.Add(ProductData);
                }
            }
            return ProductsData;
        }
        /// <summary>
        /// Collects ledger entries for each row: a sales entry for the assessable value, then
        /// service tax, cess and a single VAT-or-CST entry when they are non-zero. After the rows
        /// come voucher-level cash, card, refund and coupon entries. Company-currency amounts are
        /// the amount times the header ExchangeRate, except the sales entry, which takes the row's
        /// own AssValInCC.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement LedgerData = new XElement(CommonProc.Ledger);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in posBodyList)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo += 1;
                    // The method adds no entries itself and returns LedgerData at the end, so the
                    // helper calls are where entries reach LedgerData.
                    VoucherDataHelper VDH = new VoucherDataHelper();
                    // Sales entry for the row: AssVal goes in the first amount argument and zero
                    // in the second, posted to the header's sales account against the header's
                    // party, with no line info.
                    VDH.AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, RNo, _headerData.DateAsString, _headerData.Branch.Id,
                        _headerData.Party.Id, _headerData.SalesAccount.Id, bGridBodyData.AssVal, 0, string.Empty, 0, bGridBodyData.AssValInCC, 0);
                    // Posted only for a non-zero service tax, to the row's STAccountId when it is
                    // positive and otherwise to the row's own sales account. Example: ST 10 at
                    // exchange rate 1.5 gives 15 in company currency.
                    if (bGridBodyData.ST != 0)
                    {
                        long STAccId = 0;
                        if (bGridBodyData.STAccountId > 0)
                        { STAccId = bGridBodyData.STAccountId; }
                        else
                        { STAccId = bGridBodyData.SalesAccount.Id; }
                        decimal STInCC = bGridBodyData.ST * _headerData.ExchangeRate;
                        VDH.AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, RNo, _headerData.DateAsString, _headerData.Branch.Id,
                            _headerData.Party.Id, STAccId, bGridBodyData.ST, 0, bGridBodyData.LineInfo, 0, STInCC, 0);
                    }
                    // Cess follows the same pattern: the row's CessAccountId when positive,
                    // otherwise the row's sales account, with the amount times ExchangeRate for
                    // company currency.
                    if (bGridBodyData.Cess != 0)
                    {
                        long CessAccId = 0;
                        if (bGridBodyData.CessAccountId > 0)
                        { CessAccId = bGridBodyData.CessAccountId; }
                        else
                        { CessAccId = bGridBodyData.SalesAccount.Id; }
                        decimal CessInCC = bGridBodyData.Cess * _headerData.ExchangeRate;
                        VDH.AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, RNo, _headerData.DateAsString, _headerData.Branch.Id,
                            _headerData.Party.Id, CessAccId, bGridBodyData.Cess, 0, bGridBodyData.LineInfo, 0, CessInCC, 0);
                    }
                    // At most one entry per row covers VAT and CST. When VAT is non-zero it wins
                    // and CST is not posted, so VAT 12 with CST 5 yields a single entry of 12.
                    // Unlike service tax and cess, these fall back to the header's sales account,
                    // not the row's.
                    if (bGridBodyData.VAT != 0 || bGridBodyData.CST != 0)
                    {
                        decimal TaxAmt = 0;
                        decimal TaxAmtInCC = 0;
                        long TaxAccId = 0;
                        if (bGridBodyData.VAT != 0)
                        {
                            if (bGridBodyData.VATAccountId > 0)
                            { TaxAccId = bGridBodyData.VATAccountId; }
                            else
                            { TaxAccId = _headerData.SalesAccount.Id; }

                            TaxAmt = bGridBodyData.VAT;
                            TaxAmtInCC = bGridBodyData.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (bGridBodyData.CSTAccountId > 0)
                            { TaxAccId = bGridBodyData.CSTAccountId; }
                            else
                            { TaxAccId = _headerData.SalesAccount.Id; }

                            TaxAmt = bGridBodyData.CST;
                            TaxAmtInCC = bGridBodyData.CST * _headerData.ExchangeRate;
                        }
                        VDH.AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, RNo, _headerData.DateAsString, _headerData.Branch.Id,
                            _headerData.Party.Id, TaxAccId, TaxAmt, 0, string.Empty, 0, TaxAmtInCC, 0);
                    }

                }
            }
            // Cash goes in the second amount argument, the opposite slot from the row amounts,
            // with row number 0. No cash or card entry is posted when the party's type is
            // Retailer, PaymentBiller or Loyality.
            if (_footerData.Cash > 0)
            {
                decimal CashAmtInCC = _footerData.Cash * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != (int)MstTypeId.Retailer && _headerData.Party.TypeId != (int)MstTypeId.PaymentBiller && _headerData.Party.TypeId != (int)MstTypeId.Loyality)
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, 0, _headerData.DateAsString, _headerData.Branch.Id,
                        _headerData.Party.Id, _headerData.CashAccount.Id, 0, _footerData.Cash, string.Empty, 0, 0, CashAmtInCC);
            }
            // Card follows the cash rules: a positive amount, the second amount slot, row number 0
            // and the same party-type exclusions, posted to the header's card account.
            if (_footerData.Card > 0)
            {
                decimal CardAmtInCC = _footerData.Card * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != (int)MstTypeId.Retailer && _headerData.Party.TypeId != (int)MstTypeId.PaymentBiller && _headerData.Party.TypeId != (int)MstTypeId.Loyality)
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, 0, _headerData.DateAsString, _headerData.Branch.Id,
                        _headerData.Party.Id, _headerData.CardAccount.Id, 0, _footerData.Card, string.Empty, 0, 0, CardAmtInCC);
            }
            // A refund is posted to the cash account in the first amount slot, the same side as
            // the sales entries, and with no party-type filter.
            if (_footerData.Refund > 0)
            {
                decimal RefundAmtInCC = _footerData.Refund * _headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, 0, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.Party.Id, _headerData.CashAccount.Id, _footerData.Refund, 0, string.Empty, 0, RefundAmtInCC, 0);
            }
            // Coupon entries are considered only when the footer coupons amount is positive. Each
            // posted entry uses the coupon's own account, its position number and its Total in the
            // second amount slot, with company currency as Total times ExchangeRate.
            if (_footerData.CouponsAmount > 0)
            {
                int CouponsRNo = 0;
                if (_couponsDataSource != null && _couponsDataSource.Count > 0)
                {
                    foreach (CouponsBodyData item in _couponsDataSource)
                    {
                        CouponsRNo += 1;
                        if (CouponsRNo < _couponsDataSource.Count)
                        {
                            decimal CouponsAmtInCC = item.Total * _headerData.ExchangeRate;
                            new VoucherDataHelper().AddLedgerDataXElement(LedgerData, posMenuItemId, posTransId, CouponsRNo, _headerData.DateAsString, _headerData.Branch.Id,
                            _headerData.Party.Id, item.CouponAccount.Id, 0, item.Total, string.Empty, 0, 0, CouponsAmtInCC);
                        }
                    }
                }
            }
            return LedgerData;
        }
        /// <summary>
        /// One stock-ledger element per row, built by VoucherDataHelper with the header's branch,
        /// location and storage bin, the row's product, its base-unit quantity from QtyInBase and
        /// its value from AssVal. Rows are numbered by position.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement StockLedgerData = new XElement(CommonProc.StockLedger);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in posBodyList)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo += 1;
                    // Uses QtyInBase rather than StockOut, so the row must already hold its
                    // quantity converted to the base unit.
                    XElement StockLedgerDataRowWise = new VoucherDataHelper().GetStockLedgerDataXElement(posMenuItemId, posTransId, RNo, _headerData.DateAsString, _headerData.Branch.Id,
                        _headerData.Location.Id, bGridBodyData.Product.Id, 0, 0, bGridBodyData.QtyInBase, bGridBodyData.AssVal, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    StockLedgerData.Add(StockLedgerDataRowWise);
                }
            }
            return StockLedgerData;
        }
        /// <summary>
        /// One valuation element per row with the header's storage bin, the row's product,
        /// QtyInBase and AssVal. The company-currency value is AssVal times the header
        /// ExchangeRate, passed with the currency and rate; for example, AssVal 200 at rate 1.25
        /// gives 250.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement StockValuationData = new XElement(CommonProc.StockValuation);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in posBodyList)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo += 1;
                    XElement StockValuationDataRowWise = new VoucherDataHelper().GetStockValuationDataXElement(posMenuItemId, posTransId, RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                         bGridBodyData.Product.Id, 0, 0, 0, bGridBodyData.QtyInBase, bGridBodyData.AssVal, bGridBodyData.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    StockValuationData.Add(StockValuationDataRowWise);
                }
            }
            return StockValuationData;
        }
        /// <summary>
        /// Quantity, gross, discount, service tax, CST, VAT and net are summed over posBodyList, so
        /// they cover only the rows passed in. Cess, bill value, cash and card come from the
        /// grid-wide footer instead. Payment and Balance use the same Cash plus Card and BillValue
        /// minus payment rule as GetSummaryDataXElement.
        /// </summary>
        public XElement GetSummaryDataXElementForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement SummaryData = new XElement(CommonProc.Summary);

            XElement SummaryDataXElement = new XElement(CommonProc.XSummaryData,
                new XAttribute(CommonProc.XMenuItemId, posMenuItemId),
                new XAttribute(CommonProc.XTransId, posTransId),
                new XAttribute(CommonProc.XQty, posBodyList.Sum(x => x.StockOut)),
                new XAttribute(CommonProc.XQtyInBase, 0),
                new XAttribute(CommonProc.XGross, posBodyList.Sum(x => x.Gross)),
                new XAttribute(CommonProc.XDisc, posBodyList.Sum(x => x.Disc)),
                new XAttribute(CommonProc.XAddlDisc, 0),
                new XAttribute(CommonProc.XGrossMinusDisc, 0),
                new XAttribute(CommonProc.XAssVal, 0),
                new XAttribute(CommonProc.XServiceTax, posBodyList.Sum(x => x.ST)),
                new XAttribute(CommonProc.XBED, 0),
                new XAttribute(CommonProc.XEdCess, _footerData.Cess),
                new XAttribute(CommonProc.XSHEdCess, 0),
                new XAttribute(CommonProc.XCST, posBodyList.Sum(x => x.CST)),
                new XAttribute(CommonProc.XVAT, posBodyList.Sum(x => x.VAT)),
                new XAttribute(CommonProc.XAddlVAT, 0),
                new XAttribute(CommonProc.XNet, posBodyList.Sum(x => x.Net)),
                new XAttribute(CommonProc.XCharges, 0),
                new XAttribute(CommonProc.XDeductions, 0),
                new XAttribute(CommonProc.XRoundoffTypeId, 0),
                new XAttribute(CommonProc.XRoundoff, 0),
                new XAttribute(CommonProc.XBillValue, _footerData.BillValue),
                new XAttribute(CommonProc.XAdjusted, 0),
                new XAttribute(CommonProc.XPayment, _footerData.Cash + _footerData.Card),
                new XAttribute(CommonProc.XBalance, _footerData.BillValue - (_footerData.Cash + _footerData.Card)),
                new XAttribute(CommonProc.XBillDiscRate, 0),
                new XAttribute(CommonProc.XBillDisc, 0),
                new XAttribute(CommonProc.XTDS, 0),
                new XAttribute(CommonProc.XOtherCosts, 0)
            );
            SummaryData.Add(SummaryDataXElement);
            return SummaryData;
        }

        /// <summary>
        /// Payment details come from the footer and customer details from the header. The coupons
        /// amount is the footer total, with the coupon account written as zero. posBodyList is
        /// accepted but not read.
        /// </summary>
        public XElement GetCollectionDataXElementForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement CollectionData = new XElement(CommonProc.Collection);

            XElement CollectionDataXElement = new XElement(CommonProc.XCollectionData,
                new XAttribute(CommonProc.XMenuItemId, posMenuItemId),
                new XAttribute(CommonProc.XTransId, posTransId),
                new XAttribute(CommonProc.XCashAccountId, _headerData.CashAccount.Id),
                new XAttribute(CommonProc.XCardAccountId, _headerData.CardAccount.Id),
                new XAttribute(CommonProc.XVATAccountId, 0),
                new XAttribute(CommonProc.XRoundoffAccountId, 0),
                new XAttribute(CommonProc.XCash, _footerData.Cash),
                new XAttribute(CommonProc.XCard, _footerData.Card),
                new XAttribute(CommonProc.XRoundoff, 0),
                new XAttribute(CommonProc.XAfterRoundoff, 0),
                new XAttribute(CommonProc.XBillDiscount, 0),
                new XAttribute(CommonProc.XBillValue, _footerData.BillValue),
                new XAttribute(CommonProc.XRefund, _footerData.Refund),
                new XAttribute(CommonProc.XCustomer, _headerData.Customer),
                new XAttribute(CommonProc.XMobileNo, _headerData.MobileNo),
                new XAttribute(CommonProc.XEmail, _headerData.Email),
                new XAttribute(CommonProc.XDOB, string.Empty),
                new XAttribute(CommonProc.XRemarks, _headerData.Remarks),
                new XAttribute(CommonProc.XBillNo, string.Empty),
                new XAttribute(CommonProc.XInstrumentNo, string.Empty),
                new XAttribute(CommonProc.XInstrumentDetails, string.Empty),
                new XAttribute(CommonProc.XCreditVoucherAmount, 0),
                new XAttribute(CommonProc.XLoyalityAccId, 0),
                new XAttribute(CommonProc.XRedimValue, 0),
                new XAttribute(CommonProc.XExchangeAmount, 0),
                new XAttribute(CommonProc.XCouponsAmount, _footerData.CouponsAmount),
                new XAttribute(CommonProc.XCouponAccId, 0)
            );
            CollectionData.Add(CollectionDataXElement);
            return CollectionData;
        }

        /// <summary>
        /// One element per row in posBodyList with no filtering, numbered from 1, carrying the
        /// row's VAT, CST, service tax and cess account ids as stored, which is zero when none is
        /// set. Because every row is counted, the numbers line up with
        /// GetProductsDataXElementRowWiseForPOS only when that method keeps every row.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForPOS(int posMenuItemId, long posTransId, List<OutletDayEndBodyData> posBodyList)
        {
            XElement BodyTaxAccounts = new XElement(CommonProc.BodyTaxAccounts);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in posBodyList)
            {
                RNo += 1;
                XElement BodyTaxAccountsData = new XElement(CommonProc.XBodyTaxAccountsData,
                    new XAttribute(CommonProc.XMenuItemId, posMenuItemId),
                    new XAttribute(CommonProc.XTransId, posTransId),
                    new XAttribute(CommonProc.XRNo, RNo),
                    new XAttribute(CommonProc.XVATAccountId, bGridBodyData.VATAccountId),
                    new XAttribute(CommonProc.XCSTAccountId, bGridBodyData.CSTAccountId),
                    new XAttribute(CommonProc.XSTAccountId, bGridBodyData.STAccountId),
                    new XAttribute(CommonProc.XBEDAccountId, 0),
                    new XAttribute(CommonProc.XEdCessAccountId, bGridBodyData.CessAccountId),
                    new XAttribute(CommonProc.XSHEdCessAccountId, 0)
                );
                BodyTaxAccounts.Add(BodyTaxAccountsData);
            }
            return BodyTaxAccounts;
        }

        /// <summary>
        /// Builds coupon lines from _couponsDataSource, numbered from 1, each made by
        /// VoucherDataHelper from the coupon's id, quantity, denomination, total and narration. A
        /// null or empty list gives an empty Coupons element.
        /// </summary>
        public XElement GetCouponsDataXElement(int posMenuItemId, long posTransId)
        {
            XElement CouponsData = new XElement(CommonProc.Coupons);
            int RNo = 0;
            if (_couponsDataSource != null && _couponsDataSource.Count > 0)
            {
                foreach (CouponsBodyData item in _couponsDataSource)
                {
                    if (RNo < _couponsDataSource.Count - 1)
                    {
                        RNo += 1;
                        XElement CouponsDataXElement = new VoucherDataHelper().GetCouponsDataXElement(posMenuItemId, posTransId, RNo, item.Coupons.Id,
                            item.Qty, item.Denomination, item.Total, item.Narration);
                        CouponsData.Add(CouponsDataXElement);
                    }
                }
            }
            return CouponsData;
        }

        /// <summary>
        /// Header for wastage or internal-consumption outward vouchers. Party, contra, tax class,
        /// agent, transporter and the order/MR flags are all zero. The LR number is empty and the
        /// LR date is the session default. DepartmentId carries the stored _transId. No cash, card
        /// or customer attributes are written, so none of those header fields need to be set.
        /// </summary>
        public XElement GetHeaderDataXElementForOutput(int menuItemId, long transId)
        {
            XElement HeaderDataXElement = new XElement(CommonProc.Header);

            XElement HeaderData = new XElement(CommonProc.XHeaderData,
                new XAttribute(CommonProc.XMenuItemId, menuItemId),
                new XAttribute(CommonProc.XTransId, transId),
                new XAttribute(CommonProc.XDate, _headerData.DateAsString),
                new XAttribute(CommonProc.XDueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute(CommonProc.XBranchId, _headerData.Branch.Id),
                new XAttribute(CommonProc.XLocationId, _headerData.Location.Id),
                new XAttribute(CommonProc.XWarehouseId, 0),
                new XAttribute(CommonProc.XAccountId, 0),
                new XAttribute(CommonProc.XContraAccountId, 0),
                new XAttribute(CommonProc.XVATAccountId, 0),
                new XAttribute(CommonProc.XRoundoffAccountId, 0),
                new XAttribute(CommonProc.XVoucherTypeId, 0),
                new XAttribute(CommonProc.XExecutiveId, _headerData.Executive.Id),
                new XAttribute(CommonProc.XDepartmentId, _transId),
                new XAttribute(CommonProc.XDivisionId, 0),
                new XAttribute(CommonProc.XProjectId, 0),
                new XAttribute(CommonProc.XProfitCentreId, 0),
                new XAttribute(CommonProc.XCostCentreId, 0),
                new XAttribute(CommonProc.XAreaId, 0),
                new XAttribute(CommonProc.XBeatId, 0),
                new XAttribute(CommonProc.XRouteId, 0),
                new XAttribute(CommonProc.XTaxTypeId, 0),
                new XAttribute(CommonProc.XPriceListId, _headerData.PriceList.Id),
                new XAttribute(CommonProc.XAgentId, 0),
                new XAttribute(CommonProc.XTransporterId, 0),
                new XAttribute(CommonProc.XOrderVNoId, 0),
                new XAttribute(CommonProc.XMRVNoId, 0),
                new XAttribute(CommonProc.XRefBillNo, _headerData.RefBillNo),
                new XAttribute(CommonProc.XRefBillDate, _headerData.RefBillDateAsString),
                new XAttribute(CommonProc.XLRNo, string.Empty),
                new XAttribute(CommonProc.XLRDate, LoginUserSession._defaultDate),
                new XAttribute(CommonProc.XRemarks, _headerData.Remarks),
                new XAttribute(CommonProc.XCSTAccountId, 0),
                new XAttribute(CommonProc.XTaxClassId, 0),
                new XAttribute(CommonProc.XServiceTaxAccountId, 0),
                new XAttribute(CommonProc.XBEDAccountId, 0),
                new XAttribute(CommonProc.XEdCessAccountId, 0),
                new XAttribute(CommonProc.XSHEdCessAccountId, 0),
                new XAttribute(CommonProc.XBroker, _headerData.Broker),
                new XAttribute(CommonProc.XWaybill, _headerData.Waybill),
                new XAttribute(CommonProc.XVehicle, _headerData.Vehicle),
                new XAttribute(CommonProc.XDriver, _headerData.Driver),
                new XAttribute(CommonProc.XCurrencyId, _headerData.Currency.Id),
                new XAttribute(CommonProc.XExchangeRateTypeId, _headerData.ExchangeRateType.Id),
                new XAttribute(CommonProc.XExchangeRate, _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute(CommonProc.XBRSStatus, string.Empty),
                new XAttribute(CommonProc.XBRSClearDate, LoginUserSession._defaultDate)
            );
            HeaderDataXElement.Add(HeaderData);
            return HeaderDataXElement;
        }
        /// <summary>
        /// Picks rows by menu item: PDCWastageOutward keeps rows with wastage above zero,
        /// PDCInternalConsumptionOutward keeps rows with internal consumption above zero, and any
        /// other menu item keeps none, giving an empty element. Qty is that quantity in the entered
        /// unit, Gross and Net are Qty times Rate, and every discount and tax is zero. Example:
        /// wastage 3 at rate 5 gives Qty 3, Gross 15 and Net 15.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForOutput(int menuItemId, long transId, List<OutletDayEndBodyData> bodyList)
        {
            XElement ProductsData = new XElement(CommonProc.Products);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in bodyList)
            {
                if (bGridBodyData.Product.Id > 0 && ((bGridBodyData.WastageQty > 0 && menuItemId == (int)MenuItemId.PDCWastageOutward) || (bGridBodyData.InternalConsumption > 0 && menuItemId == (int)MenuItemId.PDCInternalConsumptionOutward)))
                {
                    RNo += 1;
                    // Writes the outward numbering into each kept row's RNo, overwriting any
                    // number left by an earlier products build on the same rows.
                    bGridBodyData.RNo = RNo;
                    decimal Amt = 0, Qty = 0;
                    if (menuItemId == (int)MenuItemId.PDCWastageOutward)
                    { Qty = bGridBodyData.WastageQty; Amt = Qty * bGridBodyData.Rate; }
                    else
                    { Qty = bGridBodyData.InternalConsumption; Amt = Qty * bGridBodyData.Rate; }
                    // The due date here is the DateTime itself rather than formatted text, so LINQ
                    // to XML writes it as a full date and time, unlike the year-month-day strings
                    // in the other builders. The executive comes from the header, so Executive
                    // must be non-null.
                    XElement ProductData = new XElement(CommonProc.XProductsData,
                        new XAttribute(CommonProc.XMenuItemId, menuItemId),
                        new XAttribute(CommonProc.XTransId, transId),
                        new XAttribute(CommonProc.XRNo, RNo),
                        new XAttribute(CommonProc.XPendingId, 0),
                        new XAttribute(CommonProc.XProductId, bGridBodyData.Product.Id),
                        new XAttribute(CommonProc.XContraAccountId, 0),
                        new XAttribute(CommonProc.XUnitId, bGridBodyData.Unit.Id),
                        new XAttribute(CommonProc.XQty, Qty),
                        new XAttribute(CommonProc.XCF, bGridBodyData.CF),
                        new XAttribute(CommonProc.XFreeUnitId, 0),
                        new XAttribute(CommonProc.XFreeQty, 0),
                        new XAttribute(CommonProc.XFreeCF, 0),
                        new XAttribute(CommonProc.XMRP, bGridBodyData.MRP),
                        new XAttribute(CommonProc.XMRPAmount, bGridBodyData.MRPAmount),
                        new XAttribute(CommonProc.XRate, bGridBodyData.Rate),
                        new XAttribute(CommonProc.XGross, Amt),
                        new XAttribute(CommonProc.XDiscRate, 0),
                        new XAttribute(CommonProc.XDisc, 0),
                        new XAttribute(CommonProc.XAddlDiscRate, 0),
                        new XAttribute(CommonProc.XAddlDisc, 0),
                        new XAttribute(CommonProc.XGrossMinusDisc, 0),
                        new XAttribute(CommonProc.XAssVal, 0),
                        new XAttribute(CommonProc.XServiceTaxRate, 0),
                        new XAttribute(CommonProc.XServiceTax, 0),
                        new XAttribute(CommonProc.XBEDRate, 0),
                        new XAttribute(CommonProc.XBED, 0),
                        new XAttribute(CommonProc.XEdCessRate, 0),
                        new XAttribute(CommonProc.XEdCess, 0),
                        new XAttribute(CommonProc.XSHEdCessRate, 0),
                        new XAttribute(CommonProc.XSHEdCess, 0),
                        new XAttribute(CommonProc.XCSTRate, 0),
                        new XAttribute(CommonProc.XCST, 0),
                        new XAttribute(CommonProc.XVATRate, 0),
                        new XAttribute(CommonProc.XVAT, 0),
                        new XAttribute(CommonProc.XNet, Amt),
                        new XAttribute(CommonProc.XExecutiveId, _headerData.Executive.Id),
                        new XAttribute(CommonProc.XDepartmentId, 0),
                        new XAttribute(CommonProc.XDivisionId, 0),
                        new XAttribute(CommonProc.XProjectId, 0),
                        new XAttribute(CommonProc.XProfitCentreId, 0),
                        new XAttribute(CommonProc.XCostCentreId, 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute(CommonProc.XWarehouseId, 0),
                        new XAttribute(CommonProc.XAreaId, 0),
                        new XAttribute(CommonProc.XBeatId, 0),
                        new XAttribute(CommonProc.XRouteId, 0),
                        new XAttribute(CommonProc.XLocationId, 0),
                        new XAttribute(CommonProc.XAgentId, 0),
                        new XAttribute(CommonProc.XTransporterId, 0),
                        new XAttribute(CommonProc.XLineInfo, bGridBodyData.LineInfo),
                        new XAttribute(CommonProc.XSizeId, 0),
                        new XAttribute(CommonProc.XColorId, 0),
                        new XAttribute(CommonProc.XDueDate, DateTime.Now),
                        new XAttribute(CommonProc.XNarration1, bGridBodyData.Narration1),
                        new XAttribute(CommonProc.XNarration2, string.Empty),
                        new XAttribute(CommonProc.XNarration3, string.Empty),
                        new XAttribute(CommonProc.XNarration4, bGridBodyData.Narration4),
                        new XAttribute(CommonProc.XNarration5, bGridBodyData.Narration5),
                        new XAttribute(CommonProc.XDate1, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XDate2, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XDate3, DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute(CommonProc.XCustomsDutyRate, 0),
                        new XAttribute(CommonProc.XCustomsDuty, 0),
                        new XAttribute(CommonProc.XAddlDutyRate, 0),
                        new XAttribute(CommonProc.XAddlDuty, 0),
                        new XAttribute(CommonProc.XTypeId, 0),
                        new XAttribute(CommonProc.XSubTypeId, 0),
                        new XAttribute(CommonProc.XStyleId, 0),
                        new XAttribute(CommonProc.XVariantId, 0),
                        new XAttribute(CommonProc.XMarginRate, 0),
                        new XAttribute(CommonProc.XSDiscRate, 0),
                        new XAttribute(CommonProc.XRackId, 0),
                        new XAttribute(CommonProc.XStyleNo, string.Empty),
                        new XAttribute(CommonProc.XUPLUG, 0)
                    );
                    ProductsData.Add(ProductData);
                }
            }
            return ProductsData;
        }
        /// <summary>
        /// Stock-ledger rows for outward vouchers. The quantity is converted to the base unit with
        /// CF while the value stays at the entered-unit rate. Example: wastage 3, CF 12 and rate 5
        /// give quantity 36 and amount 15.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput(int menuItemId, long transId, List<OutletDayEndBodyData> bodyList)
        {
            XElement StockLedgerData = new XElement(CommonProc.StockLedger);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in bodyList)
            {
                // Uses the same filter as the products and valuation builders, so for the same
                // list and menu item the row numbers line up across all three outputs.
                if (bGridBodyData.Product.Id > 0 && ((bGridBodyData.WastageQty > 0 && menuItemId == (int)MenuItemId.PDCWastageOutward) || (bGridBodyData.InternalConsumption > 0 && menuItemId == (int)MenuItemId.PDCInternalConsumptionOutward)))
                {
                    RNo += 1;
                    decimal Qty = 0, Amt = 0;
                    if (menuItemId == (int)MenuItemId.PDCWastageOutward)
                    { Qty = bGridBodyData.WastageQty * bGridBodyData.CF; Amt = bGridBodyData.WastageQty * bGridBodyData.Rate; }
                    else
                    { Qty = bGridBodyData.InternalConsumption * bGridBodyData.CF; Amt = bGridBodyData.InternalConsumption * bGridBodyData.Rate; }
                    XElement StockLedgerDataRowWise = new VoucherDataHelper().GetStockLedgerDataXElement(menuItemId, transId, RNo, _headerData.DateAsString, _headerData.Branch.Id,
                        _headerData.Location.Id, bGridBodyData.Product.Id, 0, 0, Qty, Amt, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    StockLedgerData.Add(StockLedgerDataRowWise);
                }
            }
            return StockLedgerData;
        }
        /// <summary>
        /// Valuation rows for outward vouchers, using the same base-unit quantity and amount as the
        /// stock ledger. Company currency is the amount times ExchangeRate; for example, amount 15
        /// at rate 2 gives 30.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput(int menuItemId, long transId, List<OutletDayEndBodyData> bodyList)
        {
            XElement StockValuationData = new XElement(CommonProc.StockValuation);
            int RNo = 0;
            foreach (OutletDayEndBodyData bGridBodyData in bodyList)
            {
                if (bGridBodyData.Product.Id > 0 && ((bGridBodyData.WastageQty > 0 && menuItemId == (int)MenuItemId.PDCWastageOutward) || (bGridBodyData.InternalConsumption > 0 && menuItemId == (int)MenuItemId.PDCInternalConsumptionOutward)))
                {
                    RNo += 1;
                    decimal Qty = 0, Amt = 0;
                    if (menuItemId == (int)MenuItemId.PDCWastageOutward)
                    { Qty = bGridBodyData.WastageQty * bGridBodyData.CF; Amt = bGridBodyData.WastageQty * bGridBodyData.Rate; }
                    else
                    { Qty = bGridBodyData.InternalConsumption * bGridBodyData.CF; Amt = bGridBodyData.InternalConsumption * bGridBodyData.Rate; }
                    // The storage bin, currency and exchange rate all come from the header, so
                    // every row of one voucher shares them.
                    XElement StockValuationDataRowWise = new VoucherDataHelper().GetStockValuationDataXElement(menuItemId, transId, RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                         bGridBodyData.Product.Id, 0, 0, 0, Qty, Amt, Amt * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    StockValuationData.Add(StockValuationDataRowWise);
                }
            }
            return StockValuationData;
        }
    }
}
