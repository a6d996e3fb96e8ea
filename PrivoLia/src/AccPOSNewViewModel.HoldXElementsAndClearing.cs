/*
 * Builds XML fragments for a point-of-sale invoice and resets the view model after a bill. Two
 * builders make the import rows, which are body tax accounts and exchange products. Two more make
 * the header and product rows of a held transaction. Every row carries a menu item id, the shared
 * _transId and a running 1-based RNo. The import builders stamp _menuItemId, while the hold
 * builders always stamp the AccountingPOSInvoice enum value. ClearingTheTransactionValues runs
 * four helpers in a fixed order and then empties the bill's collections; the helpers share
 * _articlesData, _summaryData and _headerData with the XML builders.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Windows;
using System;
using System.Linq;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class AccPOSNewViewModel
    {
        #region TransactionData

        /// <summary>
        /// Makes one BodyTaxAccountsData child per entry of filterList, in list order, under a
        /// BodyTaxAccounts root. Entries are never skipped, so an empty list returns a root with no
        /// children.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImporting(List<AccPOSNewBodyData> filterList)
        {
            var xBodyTaxAccountsList = new XElement("BodyTaxAccounts");

            // RNo counts from 1 for every entry, so a list of three entries gives rows numbered 1,
            // 2 and 3.
            var rNo = 0;
            foreach (var accountingBodyData in filterList)
            {
                rNo = rNo + 1;

                // The row's own account ids fill VAT, CST and ST, and EdCessAccountId takes the
                // row's CessAccountId. BEDAccountId and SHEdCessAccountId are always written as 0.
                var xBodyTaxAccounts = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("VATAccountId", accountingBodyData.VATAccountId),
                    new XAttribute("CSTAccountId", accountingBodyData.CSTAccountId),
                    new XAttribute("STAccountId", accountingBodyData.STAccountId),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", accountingBodyData.CessAccountId),
                    new XAttribute("SHEdCessAccountId", 0)
                    );

                xBodyTaxAccountsList.Add(xBodyTaxAccounts);
            }
            return xBodyTaxAccountsList;
        }


        /// <summary>
        /// Makes one ExchangeProductsData child under an ExchangeProducts root for each exchange
        /// item that has a product chosen. Items without a product are left out, and an empty list
        /// gives a root with no children.
        /// </summary>
        public XElement GetExchangeXElementDataForImporting(List<AccountingExchangeData> accountingExchangeList)
        {
            var xExchangeList = new XElement("ExchangeProducts");

            var rNo = 0;
            foreach (var exchangeItem in accountingExchangeList)
            {
                // The counter advances before the product check, so skipped items still use up a
                // number. For example, items with product ids 5, 0 and 7 produce two rows numbered
                // 1 and 3.
                rNo = rNo + 1;

                // Only a product id above zero counts as a chosen product; id 0 or a negative id
                // drops the whole row.
                if (exchangeItem.Product.Id > 0)
                {

                    // Several columns reuse one source value: LineInfo and Barcode both take
                    // Barcode, SalesRate takes Rate and SDiscRate takes DiscRate. CF is fixed at
                    // 1, VoucherNo takes the item's own TransId rather than _transId, and
                    // LocationId comes from the header. Every master reference read here (Unit,
                    // Executive, Size, Color, Brand, Category, Style and the others) must be
                    // non-null, or building the row throws.
                    var xExchange = new XElement("ExchangeProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("ProductId", exchangeItem.Product.Id),
                        new XAttribute("UnitId", exchangeItem.Unit.Id),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", exchangeItem.Qty),
                        new XAttribute("Rate", exchangeItem.Rate),
                        new XAttribute("Gross", exchangeItem.Gross),
                        new XAttribute("DiscRate", exchangeItem.DiscRate),
                        new XAttribute("Disc", exchangeItem.Disc),
                        new XAttribute("GrossMinusDisc", exchangeItem.GMD),
                        new XAttribute("AssVal", exchangeItem.AssVal),
                        new XAttribute("CSTRate", exchangeItem.CSTRate),
                        new XAttribute("CST", exchangeItem.CST),
                        new XAttribute("VATRate", exchangeItem.VATRate),
                        new XAttribute("VAT", exchangeItem.VAT),
                        new XAttribute("Net", exchangeItem.Net),
                        new XAttribute("ExecutiveId", exchangeItem.Executive.Id),
                        new XAttribute("LineInfo", exchangeItem.Barcode),
                        new XAttribute("Barcode", exchangeItem.Barcode),
                        new XAttribute("SizeId", exchangeItem.Size.Id),
                        new XAttribute("ColorId", exchangeItem.Color.Id),
                        new XAttribute("BrandId", exchangeItem.Brand.Id),
                        new XAttribute("CategoryId", exchangeItem.Category.Id),
                        new XAttribute("SubCategoryId", exchangeItem.SubCategory.Id),
                        new XAttribute("TypeId", exchangeItem.Type.Id),
                        new XAttribute("SubTypeId", exchangeItem.SubType.Id),
                        new XAttribute("StyleId", exchangeItem.Style.Id),
                        new XAttribute("VariantId", exchangeItem.Variant.Id),
                        new XAttribute("StyleNo", exchangeItem.StyleNo),
                        new XAttribute("SalesRate", exchangeItem.Rate),
                        new XAttribute("Margin", exchangeItem.Margin),
                        new XAttribute("SDiscRate", exchangeItem.DiscRate),                       

                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("VoucherNo", exchangeItem.TransId),

                        new XAttribute("ServiceTaxRate", exchangeItem.STRate),
                        new XAttribute("ServiceTax", exchangeItem.ST),
                        new XAttribute("CessRate", exchangeItem.CessRate),
                        new XAttribute("Cess", exchangeItem.Cess)
                        );

                    xExchangeList.Add(xExchange);
                }
            }
            return xExchangeList;
        }

        //For Hold transaction
        public XElement GetHeaderDataXElementForHoldTransaction()
        {
            // The header holds a single HeaderData child.
            var xElementForHeader = new XElement("Header"); //separate element tag is given for importing csv table. here top level is maintained.

            // All money fields (Cash, Card, Roundoff, AfterRoundoff, BillDiscount, BillValue,
            // Refund) are written as zero, so a held bill keeps its parties, accounts and
            // reference details but no settlement totals. DueDate is today's date as yyyy-MM-dd.
            // AreaId carries CopyVNoTransId. OrderVNoId carries Inclusive through Convert.ToInt32,
            // so true is stored as 1 and false as 0.
            var xHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AccountingPOSInvoice)),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.SalesAccount.Id), //PartyAccount
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id), //RoundOff Account
                new XAttribute("CashAccountId", _headerData.CashAccount.Id), //Cash Account
                new XAttribute("CardAccountId", _headerData.CardAccount.Id), //Card Account
                new XAttribute("Cash", decimal.Zero), //0
                new XAttribute("Card", decimal.Zero), //CardAmt
                new XAttribute("Roundoff", decimal.Zero), //Round off Amount
                new XAttribute("AfterRoundoff", decimal.Zero), //AfterRound
                new XAttribute("BillDiscount", decimal.Zero), //Bill Discount Amount
                new XAttribute("BillValue", decimal.Zero), //BillValue
                new XAttribute("Refund", decimal.Zero),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id), //Sales Person
                new XAttribute("TransporterId", _headerData.Transporter.Id), //Tax Mode
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", _headerData.CopyVNoTransId), //CopiedTransID is saved in AreaId
                new XAttribute("BeatId", decimal.Zero), //DiscPercentageInBillValue
                new XAttribute("RouteId", 0), //0
                new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)), //ExtraCharged
                new XAttribute("MRVNoId", 0), //BillNoLobel
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Customer", _headerData.Customer),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("DOB", _headerData.DOBAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("LoyalityAccId", 0),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),

                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            // The HeaderData element is nested under Header, and Header is what the method
            // returns.
            xElementForHeader.Add(xHeaderData);
            return xElementForHeader;
        }
        //For Hold transaction
        public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        {

            // Makes one ProductsData child under a Products root for each row of _bodyDataSource,
            // in grid order.
            var xProductsList = new XElement("Products");
            var rNo = 0;
            foreach (var dataItem in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    rNo = rNo + 1;
                    // The row number is written back onto the grid item before the element is
                    // built. Because the RefRowNo attribute reads dataItem.RNo, this order keeps
                    // RefRowNo equal to RNo; moving the assignment below the constructor would
                    // store the item's earlier number instead.
                    dataItem.RNo = rNo;

                    // Line amounts are taken from the row as it stands, so a held bill keeps the
                    // discounts and taxes already worked out for each line. Unlike the exchange
                    // rows, the brand, category, type, style and variant ids are written as 0
                    // here, as are the free-quantity fields. DueDate, Date1, Date2 and Date3 all
                    // take today's date.
                    var xProducts = new XElement("ProductsData",
                        new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AccountingPOSInvoice)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", dataItem.Product.Id),
                        new XAttribute("ContraAccountId", dataItem.SalesAccount.Id), //PartyAccount
                        new XAttribute("UnitId", dataItem.Unit.Id),
                        new XAttribute("CF", dataItem.CF),
                        new XAttribute("Qty", dataItem.Qty),
                        new XAttribute("FreeUnitId", 0), //UnitId
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", dataItem.MRP),
                        new XAttribute("MRPAmount", dataItem.MRPAmount),
                        new XAttribute("Rate", dataItem.Rate),
                        new XAttribute("Gross", dataItem.Gross),
                        new XAttribute("DiscRate", dataItem.DiscRate),
                        new XAttribute("Disc", dataItem.Disc),
                        new XAttribute("AddlDiscRate", dataItem.AddlDiscRate),
                        new XAttribute("AddlDisc", dataItem.AddlDisc),
                        new XAttribute("GrossMinusDisc", dataItem.GrossMinusDisc),
                        new XAttribute("AssVal", dataItem.AssVal),
                        new XAttribute("ServiceTaxRate", dataItem.STRate), //ProdVATRate
                        new XAttribute("ServiceTax", dataItem.ST), //ProdVAT
                        new XAttribute("BEDRate", dataItem.MinRate), //MinRate
                        new XAttribute("BED", dataItem.BillDisc), //BillDiscProd
                        new XAttribute("EdCessRate", dataItem.CessRate), //CessRate
                        new XAttribute("EdCess", dataItem.Cess), //Cess
                        new XAttribute("SHEdCessRate", 0d), //0.00
                        new XAttribute("SHEdCess", 0d), //0.00
                        new XAttribute("CSTRate", dataItem.CSTRate), //CSTRate
                        new XAttribute("CST", dataItem.CST), //CST
                        new XAttribute("VATRate", dataItem.VATRate), //VATRate
                        new XAttribute("VAT", dataItem.VAT), //VAT
                        new XAttribute("Net", dataItem.Net), //NetAmount
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0), //To get RefRowNo in Audit for Editing
                        new XAttribute("TransporterId", 0), //0
                        new XAttribute("ExecutiveId", dataItem.Executive.Id), //ExecutiveID
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0), //TaxabilityID
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0), //BatchID
                        new XAttribute("BeatId", 0), //0
                        new XAttribute("RouteId", 0), //0
                        new XAttribute("LineInfo", dataItem.Barcode), //Barcode
                        new XAttribute("Barcode", dataItem.Barcode), //0
                        new XAttribute("BatchId", 0), //0
                        new XAttribute("SizeId", dataItem.Size.Id), //SizeID
                        new XAttribute("ColorId", dataItem.Color.Id), //ColorID
                        new XAttribute("BrandId", 0), //0
                        new XAttribute("CategoryId", 0), //CategoryID
                        new XAttribute("SubCategoryId", 0), //SubCategoryID
                        new XAttribute("RefRowNo", dataItem.RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", dataItem.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", dataItem.Narration4),
                        new XAttribute("Narration5", dataItem.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", dataItem.MaxRate), //MaxRate
                        new XAttribute("CustomsDuty", dataItem.NLC), //NLC
                        new XAttribute("AddlDutyRate", decimal.Zero), //0.00
                        new XAttribute("AddlDuty", dataItem.BillDiscAfterNet), //BillDiscAfterNet
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", decimal.Zero),
                        new XAttribute("SDiscRate", decimal.Zero),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty), //StyleNo
                        new XAttribute("UPLUG", 0) //UPLUG
                        );

                    // Each finished row is appended under Products in the order the grid rows were
                    // read.
                    xProductsList.Add(xProducts);
                }
            }
            // An empty grid returns a Products root with no children.
            return xProductsList;
        }

        #endregion TransactionData

        /// <summary>
        /// Resets the article entry, summary totals, header fields and charges, in that order, and
        /// then empties the bill's collections. Header clearing runs after summary clearing and
        /// copies FPH and IsRefund back from their configuration values. So those two fields end at
        /// configured defaults instead of being zeroed. CardChecked is reset here because the
        /// summary helper does not touch it.
        /// </summary>
        public void ClearingTheTransactionValues()
        {
            ClearingArticleValues();
            ClearingSummaryValues();
            ClearingHeaderValues();
            ClearingChargesDeductionsValues();

            // Clearing the card flag keeps the next bill from starting with card payment still
            // selected.
            _summaryData.CardChecked = false;

            // The collections are emptied in place with Clear rather than replaced. Anything
            // holding these same instances therefore sees them emptied, including the grid and the
            // XML builders, which read _bodyDataSource directly.
            _bodyDataSource.Clear();
            _exchangebodyDataSource.Clear();
            _billsAdjustmentsDataSource.Clear();
            _creditVoucherDataSource.Clear();
        }

        #region HelperMethods

        /// <summary>
        /// Resets the current article entry so nothing from the last scanned item carries into the
        /// next one.
        /// </summary>
        private void ClearingArticleValues()
        {
            // Each master reference is set to null and then to a new empty CommonMstData. It ends
            // as a fresh object rather than null, so later reads of its members do not hit a null
            // reference.
            _articlesData.Product = null;
            _articlesData.Product = new CommonMstData();
            _articlesData.Executive = null;
            _articlesData.Executive = new CommonMstData();
            _articlesData.Color = null;
            _articlesData.Color = new CommonMstData();
            _articlesData.Size = null;
            _articlesData.Size = new CommonMstData();
            _articlesData.Rate = decimal.Zero;
            _articlesData.Gross = decimal.Zero;
            _articlesData.DiscRate = decimal.Zero;
            _articlesData.Disc = decimal.Zero;
            _articlesData.VATRate = decimal.Zero;
            _articlesData.VAT = decimal.Zero;
            _articlesData.GMD = decimal.Zero;
            _articlesData.AssVal = decimal.Zero;
            _articlesData.Net = decimal.Zero;

            // The last product and quantity are cleared too, so the next bill does not start with
            // them filled in.
            _articlesData.LastProduct = string.Empty;
            _articlesData.LastQty = decimal.Zero;
        }

        /// <summary>
        /// Zeroes every amount shown in the bill summary, including cash, card, credit voucher,
        /// exchange, refund, the bill discount figures and the final net. It does not touch FPH,
        /// IsRefund or CardChecked; header clearing and the caller reset those.
        /// </summary>
        private void ClearingSummaryValues()
        {
            _summaryData.Card = decimal.Zero;
            _summaryData.Charges = decimal.Zero;
            _summaryData.Deductions = decimal.Zero;
            _summaryData.CreditVoucherAmount = decimal.Zero;
            _summaryData.Roundoff = decimal.Zero;
            _summaryData.AfterRoundoff = decimal.Zero;
            _summaryData.BillValue = decimal.Zero;


            _summaryData.Refund = decimal.Zero;
            _summaryData.ExchangeAmount = decimal.Zero;

            // CreditBill and ApplyTotalBillDisc are reset to 0, and the credit voucher number to
            // an empty string, so no credit bill or total bill discount remains applied.
            _summaryData.CreditBill = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            _summaryData.Cash = decimal.Zero;
            _summaryData.Adjusted = decimal.Zero;
            _summaryData.ApplyTotalBillDisc = 0;
            _summaryData.TotalBillDisc = decimal.Zero;

            _summaryData.BillDiscAfterNet = decimal.Zero;
            _summaryData.BillDiscAfterNetInCC = decimal.Zero;

            _summaryData.BillDiscRate = decimal.Zero;
            _summaryData.BillDisc = decimal.Zero;

            // FinalNet and FinalNetInCC are both zeroed so the two totals stay in step.
            _summaryData.FinalNet = decimal.Zero;
            _summaryData.FinalNetInCC = decimal.Zero;
        }

        /// <summary>
        /// Clears the customer and reference fields of the header. DOB, RefBillDate and LRDate are
        /// reset to the current time rather than a blank date. Date, Branch, Location and TaxClass
        /// are left as they are.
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
            _headerData.DOB = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Remarks = string.Empty;
            _headerData.DiscPercentage = decimal.Zero;

            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.Waybill = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Broker = string.Empty;

            _headerData.DiscAmount = decimal.Zero;
            // AutoAdjust for bill adjustments is reset to 0 along with the header.
            _billsAdjustmentsHeaderData.AutoAdjust = 0;

            // FPH and IsRefund go back to the values kept for configuration, not to fixed
            // constants.
            _summaryData.FPH = _summaryData.FPHForConfiguration;
            _summaryData.IsRefund = _summaryData.IsRefunfdForConfiguration;

            // The party goes back to the configured party only when one exists with an id above
            // zero. Otherwise the Party from the last bill stays in place.
            if (_headerData.PartyForConfiguration != null && _headerData.PartyForConfiguration.Id > 0)
                _headerData.Party = _headerData.PartyForConfiguration;
            // This overwrites the empty Customer set at the top of the method, so Customer ends as
            // the configured customer.
            _headerData.Customer = _headerData.CustomerForConfiguration;
        }

        /// <summary>
        /// Leaves the charges and deductions list with exactly one default row. Because it runs
        /// after header clearing, the row uses the header's current Date and TaxClass, which header
        /// clearing does not reset.
        /// </summary>
        private void ClearingChargesDeductionsValues()
        {
            _chargesDeductionDataSource.Clear();
            // The new row is built from the header date, a factor of one, the header tax class and
            // the code "2".
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, decimal.One, _headerData.TaxClass, "2"));
        }

        #endregion HelperMethods
    }
}
