/*
 * Builds the XML payloads the POS screen hands to its save and hold paths, all read from the
 * shared fields _bodyDataSource, _headerData, _summaryData, _menuItemId and _transId. The ledger
 * builder walks the body rows and emits amount and tax postings, then appends payment, refund and
 * roundoff postings from the summary. The stock-ledger builder emits one inward or outward
 * movement per row. The hold builders snapshot the header and every product row into
 * attribute-only elements, and the product builder writes each row's number back onto its body
 * item. The last method refills the body from XML and only then recomputes the summary.
 */
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        #region Public Functions
        /// <summary>
        /// Returns an empty "Ledger" root unless the posting gate passes. Otherwise every body row
        /// gets an AssVal posting, plus one tax posting when it has VAT or CST, all tagged with the
        /// row's 1-based RNo. Summary-level postings follow, tagged with the final RNo. debit is
        /// tested before credit, so when both are positive the debit layout is used, and when
        /// neither is, no postings are added.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise(LandevelMenuItemData fmData, int isFinancialPosting, int debit, int credit)
        {
            XElement root = new XElement("Ledger");
            int RNo = 0;
            // The gate passes for a base item id of 0 regardless of isFinancialPosting, or for a
            // positive base id only when isFinancialPosting is positive. A negative base id always
            // yields an empty root.
            if ((fmData.BaseMenuItemId > 0 && isFinancialPosting > 0) || fmData.BaseMenuItemId == 0)
            {
                // Forcing debit to 1 means items with no base menu item always take the debit
                // layout, whatever debit and credit were passed in.
                if (fmData.BaseMenuItemId == 0)
                    debit = 1;

                foreach (AccountingPOSBodyData item in _bodyDataSource)
                {
                    // RNo goes up once per enumerated row, so this caps row numbers at the
                    // collection's Count. Three rows produce RNo 1, 2 and 3.
                    if (RNo < _bodyDataSource.Count)
                    {
                        RNo++;
                        // In debit mode AssVal goes into the first of the two amount arguments,
                        // and in credit mode into the second. The cash and card postings below use
                        // the opposite slot to the sales posting in each mode.
                        if (debit > 0)
                            new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                                _headerData.SalesAccount.Id, item.AssVal, 0, string.Empty, 0, 0, 0);
                        else if (credit > 0)
                            new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                                _headerData.SalesAccount.Id, 0, item.AssVal, string.Empty, 0, 0, 0);
                        // VAT wins over CST. A row with VAT 18 and CST 5 posts only 18 to the VAT
                        // account. A row with VAT 0 and CST 5 posts 5 to the CST account. The
                        // check is against zero, so negative tax values are posted too.
                        if (item.VAT != 0 || item.CST != 0)
                        {
                            decimal taxValue = 0;
                            long taxAccountId = 0;
                            if (item.VAT != 0)
                            {
                                taxAccountId = _headerData.VATAccount.Id;
                                taxValue = item.VAT;
                            }
                            else
                            {
                                taxAccountId = _headerData.CSTAccount.Id;
                                taxValue = item.CST;
                            }
                            // The tax posting uses the same slot as the row's AssVal posting, so
                            // tax lands on the same side as the sales value in either mode.
                            if (debit > 0)
                                new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                                    _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                                    taxAccountId, taxValue, 0, string.Empty, 0, 0, 0);
                            else if (credit > 0)
                                new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                                    _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                                    taxAccountId, 0, taxValue, string.Empty, 0, 0, 0);
                        }
                    }
                }
                // Payment postings reuse the last row's RNo: after three rows they carry RNo 3,
                // and with an empty body they carry RNo 0. Only positive amounts are posted.
                if (_summaryData.Cash > 0)
                {
                    if (debit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.CashAccount.Id, 0, _summaryData.Cash, string.Empty, 0, 0, 0);
                    else if (credit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.CashAccount.Id, _summaryData.Cash, 0, string.Empty, 0, 0, 0);
                }

                // Card follows the cash layout, second amount slot in debit mode and first in
                // credit mode, posted to the card account.
                if (_summaryData.Card > 0)
                {
                    if (debit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.CardAccount.Id, 0, _summaryData.Card, string.Empty, 0, 0, 0);
                    else if (credit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.CardAccount.Id, _summaryData.Card, 0, string.Empty, 0, 0, 0);
                }

                // Refund goes to the cash account but in the same slot as the sales value, the
                // reverse of the cash receipt posting above.
                if (_summaryData.Refund > 0)
                {
                    if (debit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.CashAccount.Id, _summaryData.Refund, 0, string.Empty, 0, 0, 0);
                    else if (credit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.CashAccount.Id, 0, _summaryData.Refund, string.Empty, 0, 0, 0);
                }

                // Only a nonzero roundoff is posted. Its sign picks which of the two prior amounts
                // holds the absolute value, and the other stays 0.
                if (_summaryData.Roundoff != 0)
                {
                    decimal priorDebit = 0;
                    decimal priorCredit = 0;

                    // Roundoff -0.40 gives priorDebit 0.40 and priorCredit 0, while roundoff 0.25
                    // gives priorCredit 0.25 and priorDebit 0.
                    if (_summaryData.Roundoff < 0)
                        priorDebit = Math.Abs(_summaryData.Roundoff);
                    else
                        priorCredit = _summaryData.Roundoff;
                    // Debit mode passes (priorCredit, priorDebit). So -0.40 becomes (0, 0.40), on
                    // the cash side, and 0.25 becomes (0.25, 0), on the sales side. Credit mode
                    // swaps the pair.
                    if (debit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.RoundoffAccount.Id, priorCredit, priorDebit, string.Empty, 0, 0, 0);
                    else if (credit > 0)
                        new VoucherDataHelper().AddLedgerDataXElement(root, _menuItemId, _transId, RNo,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            _headerData.RoundoffAccount.Id, priorDebit, priorCredit, string.Empty, 0, 0, 0);
                }
            }
            return root;
        }
        /// <summary>
        /// Returns a "StockLedger" root with one movement element per body row when the inventory
        /// gate passes, and an empty root otherwise. The gate has the same shape as the ledger
        /// gate, but it uses isInventoryPosting.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise(LandevelMenuItemData fmData, int isInventoryPosting, int input, int ouput)
        {
            XElement rroot = new XElement("StockLedger");
            int RNo = 0;
            // Holds the element built for the current row before it is added to rroot. It is
            // declared outside the loop, so it keeps its value between iterations.
            XElement tempStock = null;
            if ((fmData.BaseMenuItemId > 0 && isInventoryPosting > 0) || fmData.BaseMenuItemId == 0)
            {
                // Items with no base menu item are forced to output. Because input is tested first
                // below, a positive input argument still selects the inward layout.
                if (fmData.BaseMenuItemId == 0)
                    ouput = 1;

                foreach (AccountingPOSBodyData item in _bodyDataSource)
                {
                    if (RNo < _bodyDataSource.Count)
                    {
                        RNo++;
                        // Inward rows fill the first quantity/value pair with Qty and Net, and
                        // outward rows fill the second pair. Size and colour ids are passed in
                        // both cases.
                        if (input > 0)
                            tempStock = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo,
                                 _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id,
                                 item.Qty, item.Net, 0, 0, item.Size.Id, item.Color.Id, 0, 0, string.Empty, 0);
                        else if (ouput > 0)
                            tempStock = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo,
                                 _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id,
                                 0, 0, item.Qty, item.Net, item.Size.Id, item.Color.Id, 0, 0, string.Empty, 0);
                        // The row element is added only after one of the branches has set
                        // tempStock, so the order of numbering, building and adding matters.
                        rroot.Add(tempStock);
                    }
                }
            }
            return rroot;
        }
        /// <summary>
        /// Snapshots the header for a held transaction as a single "HeaderData" child under
        /// "Header". MenuItemId is fixed to AccountingAdvancedPOS rather than taken from
        /// _menuItemId. Cash, Card, Roundoff, AfterRoundoff, BillDiscount, BillValue and Refund are
        /// all written as 0, so the held header carries no payment totals.
        /// </summary>
        public XElement GetHeaderDataXElementForHoldTransaction()
        {
            List<XElement> headerList = new List<XElement>();
            XElement rroot = new XElement("Header");
            // Several attributes carry values other than their names suggest, and any reader of a
            // held header must map them back the same way. ProjectId carries Scheme, AreaId
            // carries CopyVNoTransId, and OrderVNoId carries _summaryData.Inclusive converted with
            // Convert.ToInt32. BEDAccountId carries ExSalesAccount and SHEdCessAccountId carries
            // DiscStructure. DueDate is stamped with the current date, not the transaction date.
            headerList.Add(new XElement("HeaderData",
            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingAdvancedPOS)),
            new XAttribute("TransId", _transId),
            new XAttribute("Date", _headerData.DateAsString),
            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.Id),
            new XAttribute("LocationId", _headerData.Location.Id),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AccountId", _headerData.Party.Id),
            new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
            new XAttribute("VATAccountId", _headerData.VATAccount.Id),
            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
            new XAttribute("CashAccountId", _headerData.CashAccount.Id),
            new XAttribute("CardAccountId", _headerData.CardAccount.Id),
            new XAttribute("Cash", 0),
            new XAttribute("Card", 0),
            new XAttribute("Roundoff", 0),
            new XAttribute("AfterRoundoff", 0),
            new XAttribute("BillDiscount", 0),
            new XAttribute("BillValue", 0),
            new XAttribute("Refund", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", _headerData.PriceList.Id),
            new XAttribute("AgentId", _headerData.Agent.Id),
            new XAttribute("TransporterId", _headerData.Transporter.Id),
            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
            new XAttribute("ExecutiveId", _headerData.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", _headerData.Division.Id),
            new XAttribute("ProjectId", _headerData.Scheme.Id),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("AreaId", _headerData.CopyVNoTransId),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("OrderVNoId", (Convert.ToInt32(_summaryData.Inclusive))),
            new XAttribute("MRVNoId", 0),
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
            new XAttribute("InstrumentNo", _headerData.InstNo),
            new XAttribute("InstrumentDetails", _headerData.InstDetails),
            new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
            new XAttribute("ServiceTaxAccountId", 0),
            new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id),
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
            new XAttribute("Broker", _headerData.Broker),
            new XAttribute("Waybill", _headerData.Waybill),
            new XAttribute("Vehicle", _headerData.Vehicle),
            new XAttribute("Driver", _headerData.Driver),
            new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
            new XAttribute("CurrencyId", _headerData.Currency.Id),
            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
            new XAttribute("BinId", _headerData.StorageBin.Id),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
            ));
            // Adding the list places each contained element as a direct child of rroot, not as a
            // nested list element.
            rroot.Add(headerList);
            return rroot;
        }
        /// <summary>
        /// Snapshots every body row as a "ProductsData" child under "Products", numbered from 1 in
        /// enumeration order. Location and bin come from the header, so every row carries the same
        /// values for those.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        {
            List<XElement> productList = new List<XElement>();
            XElement rroot = new XElement("Products");
            int RNo = 0;
            foreach (AccountingPOSBodyData item in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    // Writing RNo back onto the item keeps body rows aligned with the held XML. It
                    // is also why RefRowNo, read from item.RNo further down, always equals RNo
                    // here: the third row gets RNo 3 and RefRowNo 3.
                    item.RNo = RNo;
                    // Several attributes are reused to carry other row fields. WarehouseId carries
                    // ByProduct and AgentId carries RefProductRNo. TransporterId carries Scheme
                    // and ProjectId carries SchemeType. DepartmentId carries FreeQtyGiven via
                    // Convert.ToInt32. AreaId, BeatId and RouteId carry brand, category and
                    // subcategory. BEDRate and BED carry MinRate and BillDisc, CustomsDutyRate and
                    // CustomsDuty carry MaxRate and NLC, and AddlDutyRate and AddlDuty carry
                    // AddlCommissionRate and BillDiscAfterNet. Narration2 and Narration3 carry
                    // PartNo2 and ConsignmentNo, while the PartNo2 attribute itself is written
                    // empty. Barcode is written to both LineInfo and Barcode. Date2 and Date3 are
                    // stamped with the current date.
                    productList.Add(new XElement("ProductsData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingAdvancedPOS)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", item.SalesAccount.Id),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("CF", item.CF),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                        new XAttribute("AddlDisc", item.AddlDisc),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", item.MinRate),
                        new XAttribute("BED", item.BillDisc),
                        new XAttribute("EdCessRate", item.CessRate),
                        new XAttribute("EdCess", item.Cess),
                        new XAttribute("SHEdCessRate", 0.0),
                        new XAttribute("SHEdCess", 0.0),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", item.ByProduct.Id),
                        new XAttribute("AgentId", item.RefProductRNo),
                        new XAttribute("TransporterId", item.Scheme.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", Convert.ToInt32(item.FreeQtyGiven)),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", item.SchemeType.Id),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", item.Brand.Id),
                        new XAttribute("BeatId", item.Category.Id),
                        new XAttribute("RouteId", item.SubCategory.Id),
                        new XAttribute("LineInfo", item.Barcode),
                        new XAttribute("Barcode", item.Barcode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("BrandId", item.Brand.Id),
                        new XAttribute("CategoryId", item.Category.Id),
                        new XAttribute("SubCategoryId", item.SubCategory.Id),
                        new XAttribute("RefRowNo", item.RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", item.PartNo2),
                        new XAttribute("Narration3", item.ConsignmentNo),
                        new XAttribute("Narration4", item.Narration4),
                        new XAttribute("Narration5", item.Narration5),
                        new XAttribute("Date1", item.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", item.MaxRate),
                        new XAttribute("CustomsDuty", item.NLC),
                        new XAttribute("AddlDutyRate", item.AddlCommissionRate),
                        new XAttribute("AddlDuty", item.BillDiscAfterNet),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("TypeId", item.Type.Id),
                        new XAttribute("SubTypeId", item.SubType.Id),
                        new XAttribute("StyleId", item.Style.Id),
                        new XAttribute("VariantId", item.Variant.Id),
                        new XAttribute("MarginRate", item.MarginPercentage),
                        new XAttribute("SDiscRate", item.SaleDiscPercentage),
                        new XAttribute("RackId", item.Rack.Id),
                        new XAttribute("StyleNo", item.StyleNo),
                        new XAttribute("UPLUG", item.UPLUG)
                ));
                }
            }
            // Each product element becomes a direct child of rroot, in the same order the rows
            // were numbered.
            rroot.Add(productList);
            return rroot;
        }
        /// <summary>
        /// Builds one standalone "ProductsBarcodeData" element, with no wrapping root, for an
        /// exchange item. Product and attribute ids come from data, with the product id read
        /// through Product.BaseData. Branch, location and bin come from the current header, not
        /// from data. AddlCommissionRate is written as 0 and PartNo2 as empty.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForExchange(RetailExchangeData data)
        {
            XElement rroot = new XElement("ProductsBarcodeData",
            new XAttribute("Barcode", data.Barcode),
            new XAttribute("ProductId", data.Product.BaseData.Id), new XAttribute("ColorId", data.Color.Id),
            new XAttribute("SizeId", data.Size.Id), new XAttribute("BrandId", data.Brand.Id),
            new XAttribute("CategoryId", data.Category.Id), new XAttribute("SubCategoryId", data.SubCategory.Id),
            new XAttribute("TypeId", data.Type.Id), new XAttribute("SubTypeId", data.SubType.Id),
            new XAttribute("StyleId", data.Style.Id), new XAttribute("VariantId", data.Variant.Id),
            new XAttribute("Qty", data.Qty), new XAttribute("Rate", data.Rate),
            new XAttribute("StyleNo", data.StyleNo), new XAttribute("DiscRate", data.DiscRate),
            new XAttribute("AddlCommissionRate", 0), new XAttribute("PartNo2", string.Empty),
            new XAttribute("BranchId", _headerData.Branch.Id), new XAttribute("LocationId", _headerData.Location.Id),
            new XAttribute("BinId", _headerData.StorageBin.Id));
            return rroot;
        }
        /// <summary>
        /// The body has to be filled from the XML before UpdateSummaryData runs. Otherwise the
        /// summary totals would be computed from the rows that were on screen before the copy.
        /// </summary>
        public void FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(XElement editedDataXEle, XElement xele)
        {
            BodyFillingValuesForBarcodeAttributes(editedDataXEle, xele);
            UpdateSummaryData();
        }
        #endregion
    }
}
