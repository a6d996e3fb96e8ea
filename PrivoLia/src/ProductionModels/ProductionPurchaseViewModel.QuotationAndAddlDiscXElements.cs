/*
 * Turns the view model's body rows (_bodyDataSource) and header (_headerData) into XML payloads.
 * Two methods build a "Products" element with one "ProductsData" child per emitted row, one for a
 * purchase quotation and one for POC. Two methods build a "Ledger" element through
 * VoucherDataHelper, adding one entry for each non-zero discount or bonus on each row. The product
 * builders also write the serial number back into each emitted row's RNo, so calling them changes
 * the rows. The two ledger builders differ only in which amount slots of AddLedgerDataXElement get
 * the figures.
 */
using System;
using System.Xml.Linq;
using PrivoLia.ProductionModels;
using TalleTor.Helpers;


namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        /// <summary>
        /// Builds the quotation product XML from every body row, with no filter, so blank or
        /// zero-quantity rows are numbered and emitted too. Several attribute sets are fixed at
        /// zero or empty here: free goods, additional discount, service tax, customs and additional
        /// duty, and most analysis ids.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPurchaseQuotation()
        {
            // Root element that gathers all row elements and is returned to the caller, even when
            // it has no children.
            XElement aProductsXElement = new XElement("Products");
            // Running serial number, 1-based; with four rows the elements get RNo 1, 2, 3 and 4.
            int aSRNo = 0;
            // Rows are read in collection order, so the RNo values follow the order the rows
            // appear in the data source.
            foreach (ProductioPurchaseBodyData aBodyPurchaseData in _bodyDataSource)
            {
                // Incremented before use, so the first row gets 1 rather than 0.
                aSRNo = aSRNo + 1;
                // Writes the serial back into the row so the row and its XML element share the
                // same RNo; any earlier value on the row is overwritten.
                aBodyPurchaseData.RNo = aSRNo;
                // Every reference property read here (Product, ContraAccount, Unit, TransportType,
                // Executive, PartyAccount, Size, Color and header Location, Agent, StorageBin) is
                // dereferenced for its Id, so a null one throws a NullReferenceException and
                // aborts the whole build. In this variant TransporterId comes from the row's
                // TransportType, ProfitCentreId from the row's PartyAccount, DueDate from
                // DueDateAsString, and Narration1, Narration2 and Narration4 carry Thickness,
                // Width and EnquiryNo.
                XElement aProductsDataXElement = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", aSRNo),
                    new XAttribute("PendingId", aBodyPurchaseData.PendingId),
                    new XAttribute("ProductId", aBodyPurchaseData.Product.Id),
                    new XAttribute("ContraAccountId", aBodyPurchaseData.ContraAccount.Id),
                    new XAttribute("UnitId", aBodyPurchaseData.Unit.Id),
                    new XAttribute("Qty", aBodyPurchaseData.Qty),
                    new XAttribute("CF", aBodyPurchaseData.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", aBodyPurchaseData.MRP),
                    new XAttribute("MRPAmount", aBodyPurchaseData.MRPAmount),
                    new XAttribute("Rate", aBodyPurchaseData.Rate),
                    new XAttribute("Gross", aBodyPurchaseData.Gross),
                    new XAttribute("DiscRate", aBodyPurchaseData.DiscRate),
                    new XAttribute("Disc", aBodyPurchaseData.Disc),
                    new XAttribute("AddlDiscRate", 0d),
                    new XAttribute("AddlDisc", 0d),
                    new XAttribute("GrossMinusDisc", aBodyPurchaseData.GrossMinusDisc),
                    new XAttribute("AssVal", aBodyPurchaseData.AssVal),
                    new XAttribute("ServiceTaxRate", 0d),
                    new XAttribute("ServiceTax", 0d),
                    new XAttribute("BEDRate", aBodyPurchaseData.BEDRate),
                    new XAttribute("BED", aBodyPurchaseData.BED),
                    new XAttribute("EdCessRate", aBodyPurchaseData.EdCessRate),
                    new XAttribute("EdCess", aBodyPurchaseData.EdCess),
                    new XAttribute("SHEdCessRate", aBodyPurchaseData.SHEdCessRate),
                    new XAttribute("SHEdCess", aBodyPurchaseData.SHEdCess),
                    new XAttribute("CSTRate", aBodyPurchaseData.CSTRate),
                    new XAttribute("CST", aBodyPurchaseData.CST),
                    new XAttribute("VATRate", aBodyPurchaseData.VATRate),
                    new XAttribute("VAT", aBodyPurchaseData.VAT),
                    new XAttribute("Net", aBodyPurchaseData.Net),

                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", aBodyPurchaseData.TransportType.Id),
                    new XAttribute("ExecutiveId", aBodyPurchaseData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", aBodyPurchaseData.PartyAccount.Id),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", aBodyPurchaseData.LineInfo),

                    new XAttribute("SizeId", aBodyPurchaseData.Size.Id),
                    new XAttribute("DueDate", aBodyPurchaseData.DueDateAsString),
                    new XAttribute("ColorId", aBodyPurchaseData.Color.Id),
                    new XAttribute("Narration1", aBodyPurchaseData.Thickness),
                    new XAttribute("Narration2", aBodyPurchaseData.Width),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", aBodyPurchaseData.EnquiryNo),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", aBodyPurchaseData.DeliveryDateAsString),
                    new XAttribute("Date2", aBodyPurchaseData.EnquiryDateAsString),
                    new XAttribute("Date3", aBodyPurchaseData.PartyDeliveryDateAsString),
                    new XAttribute("CustomsDutyRate", Decimal.Zero),
                    new XAttribute("CustomsDuty", Decimal.Zero),
                    new XAttribute("AddlDutyRate", Decimal.Zero),
                    new XAttribute("AddlDuty", Decimal.Zero),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", Decimal.Zero),
                    new XAttribute("SDiscRate", Decimal.Zero),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                );  

                // Each row element is appended in loop order, so document order matches the RNo
                // sequence.
                aProductsXElement.Add(aProductsDataXElement);
            }
            // An empty data source yields an empty "Products" element rather than null.
            return aProductsXElement;
        }

        /// <summary>
        /// Builds the POC product XML, keeping only rows that have a product and a non-zero
        /// quantity. Compared with the quotation variant it carries the row's additional discount,
        /// EDM figures, customs and additional duty, and reason, and it takes the transporter from
        /// the header.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOC()
        {
            // Root container for the kept rows; it stays empty if every row is filtered out.
            XElement aProductsXElement = new XElement("Products");
            // Counts only kept rows, so numbering has no gaps even when rows are skipped.
            int aSRNo = 0;
            // Rows are scanned in collection order, and skipped rows do not consume a number.
            foreach (ProductioPurchaseBodyData aBodyPurchaseData in _bodyDataSource)
            {
                // Both tests must pass. Product.Id must be positive, and Qty must be non-zero, so
                // negative quantities are kept. Example: rows A (product 5, qty 2), B (product 0),
                // C (product 7, qty 0), D (product 3, qty 1) give A RNo 1 and D RNo 2. B and C are
                // omitted and their RNo is left as it was.
                if (aBodyPurchaseData.Product.Id > 0 && aBodyPurchaseData.Qty != 0)
                {
                    // Incremented only for kept rows, so the emitted RNo values are consecutive
                    // from 1.
                    aSRNo = aSRNo + 1;
                    // Writes the compacted serial back into the kept row, so RNo on the rows
                    // matches the XML only for rows that passed the filter.
                    aBodyPurchaseData.RNo = aSRNo;
                    // Differs from the quotation element in these mappings: AddlDiscRate and
                    // AddlDisc come from the row. ServiceTaxRate and ServiceTax come from EDMRate
                    // and EDM. TransporterId comes from the header Transporter. ProfitCentreId is
                    // 0. RouteId carries the row's Reason.Id. DueDate uses PendingVDateAsString.
                    // The customs and additional duty fields come from the row. A null reference
                    // property on a kept row or on the header throws.
                    XElement aProductsDataXElement = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", aSRNo),
                        new XAttribute("PendingId", aBodyPurchaseData.PendingId),
                        new XAttribute("ProductId", aBodyPurchaseData.Product.Id),
                        new XAttribute("ContraAccountId", aBodyPurchaseData.ContraAccount.Id),
                        new XAttribute("UnitId", aBodyPurchaseData.Unit.Id),
                        new XAttribute("Qty", aBodyPurchaseData.Qty),
                        new XAttribute("CF", aBodyPurchaseData.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", aBodyPurchaseData.MRP),
                        new XAttribute("MRPAmount", aBodyPurchaseData.MRPAmount),
                        new XAttribute("Rate", aBodyPurchaseData.Rate),
                        new XAttribute("Gross", aBodyPurchaseData.Gross),
                        new XAttribute("DiscRate", aBodyPurchaseData.DiscRate),
                        new XAttribute("Disc", aBodyPurchaseData.Disc),
                        new XAttribute("AddlDiscRate", aBodyPurchaseData.AddlDiscRate),
                        new XAttribute("AddlDisc", aBodyPurchaseData.AddlDisc),
                        new XAttribute("GrossMinusDisc", aBodyPurchaseData.GrossMinusDisc),
                        new XAttribute("AssVal", aBodyPurchaseData.AssVal),
                        new XAttribute("ServiceTaxRate", aBodyPurchaseData.EDMRate),
                        new XAttribute("ServiceTax", aBodyPurchaseData.EDM),
                        new XAttribute("BEDRate", aBodyPurchaseData.BEDRate),
                        new XAttribute("BED", aBodyPurchaseData.BED),
                        new XAttribute("EdCessRate", aBodyPurchaseData.EdCessRate),
                        new XAttribute("EdCess", aBodyPurchaseData.EdCess),
                        new XAttribute("SHEdCessRate", aBodyPurchaseData.SHEdCessRate),
                        new XAttribute("SHEdCess", aBodyPurchaseData.SHEdCess),
                        new XAttribute("CSTRate", aBodyPurchaseData.CSTRate),
                        new XAttribute("CST", aBodyPurchaseData.CST),
                        new XAttribute("VATRate", aBodyPurchaseData.VATRate),
                        new XAttribute("VAT", aBodyPurchaseData.VAT),
                        new XAttribute("Net", aBodyPurchaseData.Net),

                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", aBodyPurchaseData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", aBodyPurchaseData.Reason.Id),
                        new XAttribute("LineInfo", aBodyPurchaseData.LineInfo),

                        new XAttribute("SizeId", aBodyPurchaseData.Size.Id),
                        new XAttribute("DueDate", aBodyPurchaseData.PendingVDateAsString),
                        new XAttribute("ColorId", aBodyPurchaseData.Color.Id),
                        new XAttribute("Narration1", aBodyPurchaseData.Thickness),
                        new XAttribute("Narration2", aBodyPurchaseData.Width),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", aBodyPurchaseData.EnquiryNo),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", aBodyPurchaseData.DeliveryDateAsString),
                        new XAttribute("Date2", aBodyPurchaseData.EnquiryDateAsString),
                        new XAttribute("Date3", aBodyPurchaseData.PartyDeliveryDateAsString),
                        new XAttribute("CustomsDutyRate", aBodyPurchaseData.CustomsDutyRate),
                        new XAttribute("CustomsDuty", aBodyPurchaseData.CustomsDuty),
                        new XAttribute("AddlDutyRate", aBodyPurchaseData.AddlDutyRate),
                        new XAttribute("AddlDuty", aBodyPurchaseData.AddlDuty),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", Decimal.Zero),
                        new XAttribute("SDiscRate", Decimal.Zero),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                    );

                    // Appended inside the filter block, so filtered rows never reach the output.
                    aProductsXElement.Add(aProductsDataXElement);
                }
            }
            // Returns the root even when no row passed the filter.
            return aProductsXElement;
        }

        /// <summary>
        /// Builds ledger entries for the per-row discounts and bonuses. Each non-zero amount goes
        /// in the first amount slot, and that amount times the header ExchangeRate goes in the
        /// third slot. The second and fourth slots get zero.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAdditionalDiscAndPurchase()
        {
            // Container passed to VoucherDataHelper, which appends entries to it; it is returned
            // even if no discount is non-zero.
            XElement aLedgerDataXElement = new XElement("Ledger");

            // Position counter over all rows, not a count of emitted entries.
            int aSNo = 0;
            // Every row is visited with no product or quantity filter, unlike the POC product
            // builder.
            foreach (ProductioPurchaseBodyData aBodyPurchaseData in _bodyDataSource)
            {

                // Incremented for every row, even one with no discounts, so serials can have gaps.
                // If rows 1 and 3 carry discounts and row 2 has none, the entries use 1 and 3. All
                // entries from one row share that row's serial.
                aSNo = aSNo + 1;

                // Each discount type is tested on its own, so one row can add up to twelve
                // entries, one per non-zero amount. Only an exact zero is skipped, so negative
                // amounts are posted.
                if (aBodyPurchaseData.QtyDisc != Decimal.Zero)
                {
                    // The header's QtyDiscParty is the party account and the header ContraAccount
                    // the contra. With QtyDisc 100 and ExchangeRate 1.5, the first amount is 100
                    // and the fourth-from-last argument is 150. A null QtyDiscParty throws only
                    // when this branch runs.
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.QtyDiscParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.QtyDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.QtyDisc * _headerData.ExchangeRate), Decimal.Zero);
                }
                // Same pattern for MouQtrlyDisc, posted against the header's MouQtrlyParty.
                if (aBodyPurchaseData.MouQtrlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.MouQtrlyParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.MouQtrlyDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.MouQtrlyDisc * _headerData.ExchangeRate), Decimal.Zero);
                }
                // Same pattern for MouYearlyDisc, posted against MouYearlyParty.
                if (aBodyPurchaseData.MouYearlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.MouYearlyParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.MouYearlyDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.MouYearlyDisc * _headerData.ExchangeRate), Decimal.Zero);
                }
                // Same pattern for ULBDisc, posted against ULBParty.
                if (aBodyPurchaseData.ULBDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.ULBParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.ULBDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.ULBDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for RegionalDisc, posted against RegionalParty.
                if (aBodyPurchaseData.RegionalDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.RegionalParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.RegionalDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.RegionalDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for SpecialDisc, posted against SpecialParty.
                if (aBodyPurchaseData.SpecialDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.SpecialParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.SpecialDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.SpecialDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for MonthlyDisc, posted against MonthlyParty.
                if (aBodyPurchaseData.MonthlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.MonthlyParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.MonthlyDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.MonthlyDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for QuaterlyDisc, posted against QuaterlyParty.
                if (aBodyPurchaseData.QuaterlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.QuaterlyParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.QuaterlyDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.QuaterlyDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for YearlyDisc, posted against YearlyParty.
                if (aBodyPurchaseData.YearlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.YearlyParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.YearlyDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.YearlyDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for LoyaltyBonus, posted against LoyaltyBonusParty.
                if (aBodyPurchaseData.LoyaltyBonus != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.LoyaltyBonusParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.LoyaltyBonus, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.LoyaltyBonus * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Same pattern for AddTradeDisc, posted against AddTradeParty.
                if (aBodyPurchaseData.AddTradeDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.AddTradeParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.AddTradeDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.AddTradeDisc * _headerData.ExchangeRate), Decimal.Zero);
                }

                // Last check in the row. Entry order within a row follows the order of these if
                // blocks, from QtyDisc through OtherDisc.
                if (aBodyPurchaseData.OtherDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.OtherParty.Id, _headerData.ContraAccount.Id,
                          aBodyPurchaseData.OtherDisc, Decimal.Zero, aBodyPurchaseData.LineInfo, 0, (aBodyPurchaseData.OtherDisc * _headerData.ExchangeRate), Decimal.Zero);
                }
            }
            // Returns the filled container. Rows with every discount at zero add nothing.
            return aLedgerDataXElement;
        }

        /// <summary>
        /// Mirror of the method above over the same twelve discounts and parties. Here the first
        /// amount slot is zero and the amount goes in the second slot. The third slot is zero and
        /// the exchange-rate product goes in the fourth.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAdditionalDiscountReceived()
        {
            // Row-position serial, shared by all entries from one row, with gaps for rows that
            // post nothing.
            int aSNo = 0;
            // Container filled by VoucherDataHelper and returned even when empty.
            XElement aLedgerDataXElement = new XElement("Ledger");

            // Visits every body row in collection order, with no filter.
            foreach (ProductioPurchaseBodyData aBodyPurchaseData in _bodyDataSource)
            {

                // Incremented before any check, so a row with no discounts still uses up a serial.
                aSNo = aSNo + 1;

                // Skipped only when the amount is exactly zero. Each non-zero discount on a row
                // adds its own entry.
                if (aBodyPurchaseData.QtyDisc != Decimal.Zero)
                {
                    // With QtyDisc 100 and ExchangeRate 1.5, the second amount is 100 and the last
                    // argument is 150, while the first and third are zero. The party and contra
                    // are the same as in the other ledger method.
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.QtyDiscParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.QtyDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.QtyDisc * _headerData.ExchangeRate));
                }
                // MouQtrlyDisc against MouQtrlyParty, in the second and fourth amount slots.
                if (aBodyPurchaseData.MouQtrlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.MouQtrlyParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.MouQtrlyDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.MouQtrlyDisc * _headerData.ExchangeRate));
                }
                // MouYearlyDisc against MouYearlyParty, same slots.
                if (aBodyPurchaseData.MouYearlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.MouYearlyParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.MouYearlyDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.MouYearlyDisc * _headerData.ExchangeRate));
                }
                // ULBDisc against ULBParty, same slots.
                if (aBodyPurchaseData.ULBDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.ULBParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.ULBDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.ULBDisc * _headerData.ExchangeRate));
                }

                // RegionalDisc against RegionalParty, same slots.
                if (aBodyPurchaseData.RegionalDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.RegionalParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.RegionalDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.RegionalDisc * _headerData.ExchangeRate));
                }

                // SpecialDisc against SpecialParty, same slots.
                if (aBodyPurchaseData.SpecialDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.SpecialParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.SpecialDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.SpecialDisc * _headerData.ExchangeRate));
                }

                // MonthlyDisc against MonthlyParty, same slots.
                if (aBodyPurchaseData.MonthlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.MonthlyParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.MonthlyDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.MonthlyDisc * _headerData.ExchangeRate));
                }

                // QuaterlyDisc against QuaterlyParty, same slots.
                if (aBodyPurchaseData.QuaterlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.QuaterlyParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.QuaterlyDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.QuaterlyDisc * _headerData.ExchangeRate));
                }

                // YearlyDisc against YearlyParty, same slots.
                if (aBodyPurchaseData.YearlyDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.YearlyParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.YearlyDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.YearlyDisc * _headerData.ExchangeRate));
                }

                // LoyaltyBonus against LoyaltyBonusParty, same slots.
                if (aBodyPurchaseData.LoyaltyBonus != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.LoyaltyBonusParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.LoyaltyBonus, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.LoyaltyBonus * _headerData.ExchangeRate));
                }

                // AddTradeDisc against AddTradeParty, same slots.
                if (aBodyPurchaseData.AddTradeDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.AddTradeParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.AddTradeDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.AddTradeDisc * _headerData.ExchangeRate));
                }

                // OtherDisc against OtherParty, the last of the twelve checks, so it is the last
                // entry for its row.
                if (aBodyPurchaseData.OtherDisc != Decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(aLedgerDataXElement, _menuItemId, _transId, aSNo, _headerData.DateAsyyyyMMdd,
                          _headerData.Branch.Id, _headerData.OtherParty.Id, _headerData.ContraAccount.Id,
                          Decimal.Zero, aBodyPurchaseData.OtherDisc, aBodyPurchaseData.LineInfo, 0, Decimal.Zero, (aBodyPurchaseData.OtherDisc * _headerData.ExchangeRate));
                }
            }
            // Returns the container with every non-zero discount entry, in row order and then
            // check order.
            return aLedgerDataXElement;
        }
    }
}
