/*
 * Builds the XML fragments that describe one POS sales transaction from the view model's current
 * state: bill totals, payment collection, exchanged (returned) items, per-row tax account ids,
 * adjustments against pending bills, and a header for import saving. Every method creates a named
 * wrapper element, adds either one data child or one child per qualifying row, and returns the
 * wrapper without changing any field. All of them stamp MenuItemId and TransId from the shared
 * fields and read _summaryData, _headerData and the row collections. Those must be filled before
 * any call. No method depends on another, so callers can build the fragments in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccPOSNewViewModel
    {
        /// <summary>
        /// Returns a Summary element holding one SummaryData child with the bill totals from
        /// _summaryData. Qty is written twice, as Qty and as QtyInBase, so no unit conversion
        /// applies here. AddlDisc, GrossMinusDisc, BED, SHEdCess, AddlVAT and TDS are always
        /// written as 0. OtherCosts carries TotalBillDisc. RoundoffType is dereferenced for its Id,
        /// so it must not be null.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement sXmlElement;
            XElement subXmlElement;

            sXmlElement = new XElement("Summary");
            // Payment is derived as Cash + CreditVoucherAmount + ExchangeAmount + Adjusted + Card.
            // For example, cash 500, card 300, credit voucher 100, exchange 50 and adjusted 0 give
            // Payment 950. Adjusted is also written on its own, so it counts both separately and
            // inside Payment. Balance is not computed here; it is read from BalanceTotal as
            // already held.
            subXmlElement = new XElement("SummaryData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),

                                                        new XAttribute("Qty",    _summaryData.Qty ),
                                                        new XAttribute("QtyInBase", _summaryData.Qty),
                                                        new XAttribute("Gross", _summaryData.Gross),
                                                        new XAttribute("Disc", _summaryData.Disc),
                                                        new XAttribute("AddlDisc", 0),
                                                        new XAttribute("GrossMinusDisc", 0),
                                                        new XAttribute("AssVal", _summaryData.AssVal),
                                                        new XAttribute("ServiceTax", _summaryData.ST),
                                                        new XAttribute("BED", 0),
                                                        new XAttribute("EdCess", _summaryData.Cess),
                                                        new XAttribute("SHEdCess", 0),
                                                        new XAttribute("CST", _summaryData.CST),
                                                        new XAttribute("VAT", _summaryData.VAT),
                                                        new XAttribute("AddlVAT", 0),
                                                        new XAttribute("Net", _summaryData.Net),

                                                        new XAttribute("Charges", _summaryData.Charges),
                                                        new XAttribute("Deductions", _summaryData.Deductions),
                                                        new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                                                        new XAttribute("Roundoff", _summaryData.Roundoff),
                                                        new XAttribute("BillValue", _summaryData.BillValue),

                                                        new XAttribute("Adjusted", _summaryData.Adjusted),
                                                        new XAttribute("Payment", _summaryData.Cash + _summaryData.CreditVoucherAmount +
                                                                                  _summaryData.ExchangeAmount + _summaryData.Adjusted +
                                                                                  _summaryData.Card),
                                                        new XAttribute("Balance", _summaryData.BalanceTotal),
                                                        new XAttribute("BillDiscRate", _summaryData.BillDiscRate),
                                                        new XAttribute("BillDisc", _summaryData.BillDisc),
                                                        new XAttribute("TDS", 0),
                                                        new XAttribute("OtherCosts", _summaryData.TotalBillDisc)
                                                        );


            // The data child goes under the wrapper, and the wrapper is returned, so callers
            // always get a Summary element with exactly one SummaryData child.
            sXmlElement.Add(subXmlElement);
            return sXmlElement;
        }

        /// <summary>
        /// Returns a Collection element with one CollectionData child that records how the bill was
        /// settled. It gives the cash, card and round-off account ids from _headerData, along with
        /// the amounts and customer contact details. VATAccountId, LoyalityAccId, RedimValue,
        /// CouponsAmount and CouponAccId are fixed at zero. BillNo, InstrumentNo and
        /// InstrumentDetails are always empty strings. CashAccount, CardAccount and RoundoffAccount
        /// are dereferenced and must be set.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement sXmlElement;
            XElement subXmlElement;

            sXmlElement = new XElement("Collection");
            // XAttribute throws ArgumentNullException for a null value. Customer, MobileNo, Email,
            // DOBAsString and Remarks therefore need to hold at least an empty string when this
            // runs. The decimal amounts are written in XML's culture-invariant number format.
            subXmlElement = new XElement("CollectionData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),

                                                        new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                                        new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                                        new XAttribute("VATAccountId", 0),
                                                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                                        new XAttribute("Cash",   _summaryData.Cash ),
                                                        new XAttribute("Card", _summaryData.Card),
                                                        new XAttribute("Roundoff", _summaryData.Roundoff),
                                                        new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                                                        new XAttribute("BillDiscount", _summaryData.BillDisc),

                                                        new XAttribute("BillValue", _summaryData.BillValue),

                                                        new XAttribute("Refund",  _summaryData.Refund),
                                                        new XAttribute("Customer", _headerData.Customer),
                                                        new XAttribute("MobileNo", _headerData.MobileNo),

                                                        new XAttribute("Email", _headerData.Email),
                                                        new XAttribute("DOB", _headerData.DOBAsString),
                                                        new XAttribute("Remarks", _headerData.Remarks),
                                                        new XAttribute("BillNo", string.Empty),
                                                        new XAttribute("InstrumentNo", string.Empty),
                                                        new XAttribute("InstrumentDetails", string.Empty),
                                                        new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
                                                        new XAttribute("LoyalityAccId", 0),
                                                         new XAttribute("RedimValue", 0.00M),
                                                        new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
                                                         new XAttribute("CouponsAmount", 0.00M),
                                                         new XAttribute("CouponAccId", 0)
                                                        );

            sXmlElement.Add(subXmlElement);
            return sXmlElement;
        }

        /// <summary>
        /// Returns an ExchangeProducts element with one ExchangeProductsData child per row of
        /// _exchangebodyDataSource whose Qty is above zero. If no row qualifies, or the source is
        /// empty, the wrapper is returned with no children. For every kept row, each lookup object
        /// (Product, Unit, Executive, Size, Color, Brand, Category, SubCategory, Type, SubType,
        /// Style, Variant) is dereferenced for its Id and must be non-null. LocationId comes from
        /// the header, not the row.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            int iRowNo;
            XElement sXmlElement;

            iRowNo = 0;
            sXmlElement = new XElement("ExchangeProducts");

            // Rows are visited in collection order, so that order decides the RNo each kept row
            // receives.
            foreach (AccountingExchangeData loExchangeData in _exchangebodyDataSource)
            {
                // Rows with zero or negative quantity are skipped entirely and consume no row
                // number.
                if (loExchangeData.Qty > 0.00M)
                {
                    XElement subxml;

                    // The counter advances only for kept rows, so numbering stays contiguous. For
                    // example, rows with Qty 2, 0 and 1 get RNo 1 and 2.
                    iRowNo += 1;
                    // Several attributes are filled from the same source: GrossMinusDisc takes
                    // BillDiscAfterNet, LineInfo and Barcode both take Barcode, SalesRate repeats
                    // Rate, and SDiscRate repeats DiscRate. CF is always 1. VoucherNo takes the
                    // row's own TransId, which is distinct from the _transId field stamped as
                    // TransId.
                    subxml = new XElement("ExchangeProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", iRowNo),

                                                new XAttribute("ProductId", loExchangeData.Product.Id),
                                                new XAttribute("UnitId", loExchangeData.Unit.Id),
                                                new XAttribute("CF", 1),
                                                new XAttribute("Qty", loExchangeData.Qty),
                                                new XAttribute("Rate", loExchangeData.Rate),
                                                new XAttribute("Gross", loExchangeData.Gross),
                                                new XAttribute("DiscRate", loExchangeData.DiscRate),
                                                new XAttribute("Disc", loExchangeData.Disc),
                                                new XAttribute("GrossMinusDisc", loExchangeData.BillDiscAfterNet),
                                                new XAttribute("AssVal", loExchangeData.AssVal),
                                                new XAttribute("CSTRate", loExchangeData.CSTRate),
                                                new XAttribute("CST", loExchangeData.CST),
                                                new XAttribute("VATRate", loExchangeData.VATRate),
                                                new XAttribute("VAT", loExchangeData.VAT),
                                                new XAttribute("Net", loExchangeData.Net),

                                                new XAttribute("ExecutiveId", loExchangeData.Executive.Id),
                                                new XAttribute("LineInfo", loExchangeData.Barcode),
                                                new XAttribute("Barcode", loExchangeData.Barcode),
                                                new XAttribute("SizeId", loExchangeData.Size.Id),
                                                new XAttribute("ColorId", loExchangeData.Color.Id),
                                                new XAttribute("BrandId", loExchangeData.Brand.Id),
                                                new XAttribute("CategoryId", loExchangeData.Category.Id),
                                                new XAttribute("SubCategoryId", loExchangeData.SubCategory.Id),
                                                new XAttribute("TypeId", loExchangeData.Type.Id),
                                                new XAttribute("SubTypeId", loExchangeData.SubType.Id),
                                                new XAttribute("StyleId", loExchangeData.Style.Id),
                                                new XAttribute("VariantId", loExchangeData.Variant.Id),
                                                new XAttribute("StyleNo", loExchangeData.StyleNo),
                                                new XAttribute("SalesRate", loExchangeData.Rate),
                                                new XAttribute("Margin", loExchangeData.Margin),
                                                new XAttribute("SDiscRate", loExchangeData.DiscRate),
                                                new XAttribute("LocationId", _headerData.Location.Id),
                                                new XAttribute("VoucherNo", loExchangeData.TransId),
                                                new XAttribute("ServiceTaxRate", loExchangeData.STRate),
                                                new XAttribute("ServiceTax", loExchangeData.ST),
                                                new XAttribute("CessRate", loExchangeData.CessRate),
                                                new XAttribute("Cess", loExchangeData.Cess)
                                                ) ;


                    // Only rows that passed the quantity check reach this point.
                    sXmlElement.Add(subxml); 
                }

            }

            return sXmlElement;
        }

        /// <summary>
        /// Returns a BodyTaxAccounts element listing the VAT, CST, service tax and cess account ids
        /// of every row in _bodyDataSource. BED and SHEdCess account ids are fixed at 0.
        /// EdCessAccountId is filled from the row's CessAccountId.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            int iRowNo;
            XElement sXmlElement;


            iRowNo = 0;
            sXmlElement = new XElement("BodyTaxAccounts");

            // Unlike the exchange and adjustment builders, this loop filters nothing. RNo
            // therefore equals the row's one-based position in _bodyDataSource, and an empty
            // source gives an empty wrapper.
            foreach (AccPOSNewBodyData loBodyTaxAccountingData in _bodyDataSource)
            {
                    iRowNo += 1;
              
                    XElement subxml;
                    subxml = new XElement("BodyTaxAccountsData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", iRowNo),

                                                            new XAttribute("VATAccountId", loBodyTaxAccountingData.VATAccountId),
                                                            new XAttribute("CSTAccountId", loBodyTaxAccountingData.CSTAccountId),
                                                            new XAttribute("STAccountId", loBodyTaxAccountingData.STAccountId),
                                                            new XAttribute("BEDAccountId", 0),
                                                            new XAttribute("EdCessAccountId", loBodyTaxAccountingData.CessAccountId),
                                                            new XAttribute("SHEdCessAccountId", 0)
                                                          );
                    sXmlElement.Add(subxml);

            }

            return sXmlElement;
        }

        /// <summary>
        /// Returns a BillsAdjusment element with one BillsAdjusmentData child per row of
        /// _billsAdjustmentsDataSource whose Adjustments value is above zero. Kept rows are
        /// numbered contiguously, as in the exchange builder. TabId is always 0. The element names
        /// are written exactly as spelled here, so anything that reads them must use the same
        /// spelling.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            int iRowNo;
            XElement sXmlElement;

            iRowNo = 0;
            sXmlElement = new XElement("BillsAdjusment");

            foreach (BillsAdjustmentsData loAdjustmentsData in _billsAdjustmentsDataSource)
            {
                // Rows with no positive amount to set off are left out and get no row number.
                if (loAdjustmentsData.Adjustments > 0.00M)
                {
                    XElement subxml;

                    iRowNo += 1;
                    // The adjusted amount appears twice, as PendingSetoffValue and as
                    // AmountAdjust. PendingRaised and Balance are copied from the row as they
                    // stand, without being recomputed. Date is passed to XAttribute unchanged, so
                    // its written form follows XAttribute's conversion for the property's type.
                    subxml = new
                                XElement("BillsAdjusmentData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", iRowNo),

                                                        new XAttribute("PendingSetoffValue", loAdjustmentsData.Adjustments),
                                                        new XAttribute("PendingId", loAdjustmentsData.PendingId),
                                                        new XAttribute("Date", (loAdjustmentsData.Date)),
                                                        new XAttribute("VoucherNo", loAdjustmentsData.VoucherNo),
                                                        new XAttribute("AgainstTransId", loAdjustmentsData.AgainstTransId),
                                                        new XAttribute("PendingRaised", loAdjustmentsData.PendingRaised),
                                                        new XAttribute("Balance", loAdjustmentsData.Balance),
                                                        new XAttribute("AmountAdjust", loAdjustmentsData.Adjustments),
                                                        new XAttribute("TabId", 0)
                                                         );

                    sXmlElement.Add(subxml);
                }

            }

            return sXmlElement;
        }

        /// <summary>
        /// Builds a Header element for saving a group of imported body rows as a cash bill. The
        /// bill value comes from the rows' Net totals instead of from _summaryData. Date and
        /// AccountId come from the first row of filterList, so the list must be non-null and
        /// non-empty. With an empty list, the Sum succeeds as zero but indexing element 0 throws
        /// ArgumentOutOfRangeException. Branch, Location, SalesAccount, RoundoffAccount,
        /// CashAccount, CardAccount, PriceList, TaxClass, ExSalesAccount, Currency,
        /// ExchangeRateType and StorageBin in _headerData are all dereferenced and must be set.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(List<AccPOSNewBodyData> filterList)
        {
            decimal BillValue;


            BillValue = 0.00m;
            // The bill value is the plain sum of Net over the given rows. Bill discounts, charges
            // and deductions are not applied.
            BillValue = filterList.Sum(x => x.Net);
            // The bill value is rounded to a whole number, with midpoints rounded away from zero.
            // For example, 199.75 becomes 200, 10.50 becomes 11 and 199.20 becomes 199.
            decimal dAfterRoundOff = Decimal.Round(BillValue,0,MidpointRounding.AwayFromZero);
            // The round-off is the signed difference after minus before. In the examples it is
            // 0.25, 0.50 and −0.20, so it can be negative. BillValue plus Roundoff always equals
            // AfterRoundoff.
            decimal dRoundOff = dAfterRoundOff - BillValue;
            

            XElement sXmlElement;
            XElement subXmlElement;

            sXmlElement = new XElement("Header");

            // The rounded amount is written as Cash, AfterRoundoff and BillValue, with Card,
            // Refund and BillDiscount all 0, so the whole bill is recorded as settled in cash.
            // DueDate and LRDate use today's local date in yyyy-MM-dd form, not the row date. Most
            // dimension ids (agent, executive, cost centre, route and so on) are fixed at 0.
            subXmlElement = new XElement("HeaderData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("Date", filterList[0].DateAsString),
                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AccountId", filterList[0].Party.Id),

                                        
                                        new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                                        new XAttribute("VATAccountId", 0),
                                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),

                                        new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                        new XAttribute("CardAccountId", _headerData.CardAccount.Id),

                                        new XAttribute("Cash", dAfterRoundOff),
                                        new XAttribute("Card", 0),
                                        new XAttribute("Roundoff", dRoundOff),
                                        new XAttribute("AfterRoundoff", dAfterRoundOff),
                                        new XAttribute("BillDiscount", 0),

                                        new XAttribute("BillValue", dAfterRoundOff),

                                        new XAttribute("Refund", 0),
                                        new XAttribute("TaxTypeId", 0),
                                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", 0),
                                        new XAttribute("VoucherTypeId", 0),
                                        new XAttribute("ExecutiveId", 0),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                                        new XAttribute("MRVNoId", 0),
                                        new XAttribute("RefBillNo", _headerData.RefBillNo),
                                        new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                        new XAttribute("LRNo", _headerData.LRNo),
                                        new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Customer", _headerData.Customer),
                                        new XAttribute("MobileNo", _headerData.MobileNo),

                                        new XAttribute("Email", _headerData.Email),
                                        new XAttribute("DOB", _headerData.DOBAsString),
                                        new XAttribute("Remarks", _headerData.Remarks),
                                        new XAttribute("BillNo", ""),
                                        new XAttribute("InstrumentNo", ""),
                                        new XAttribute("InstrumentDetails", ""),
                                         
                                        new XAttribute("CSTAccountId", 0),
                                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                        new XAttribute("ServiceTaxAccountId", 0),
                                        new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id),
                                        new XAttribute("EdCessAccountId", _summaryData.CreditBill),
                                        new XAttribute("SHEdCessAccountId", 0),
                                        new XAttribute("Broker", _headerData.Address1),
                                        new XAttribute("Waybill", _headerData.Address2),
                                        new XAttribute("Vehicle", _headerData.Address3),
                                        new XAttribute("Driver", ""),
                                        new XAttribute("CreditVoucherAmount", 0.00M),
                                        new XAttribute("RedimValue", 0.00M),
                                        new XAttribute("LoyalityAccId", 0),
                                        new XAttribute("ExchangeAmount", 0.00M),

                                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                        new XAttribute("BinId", _headerData.StorageBin.Id),
                                        new XAttribute("CouponAccId", 0),
                                        new XAttribute("CouponsAmount", 0),
                                        new XAttribute("BRSStatus", string.Empty),
                                        new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                                      );
            // As with the other builders, the caller receives the wrapper with its single
            // HeaderData child attached.
            sXmlElement.Add(subXmlElement);
            return sXmlElement;
        }
    }

}
