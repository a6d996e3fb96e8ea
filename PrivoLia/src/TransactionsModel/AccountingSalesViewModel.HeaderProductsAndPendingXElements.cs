/*
 * Turns the sales document held by this view model into XML fragments: header, product rows,
 * package-unit rows, TCS, pending balances and pending set-offs. Each method builds one wrapper
 * element holding one child element per record, with every value stored as an attribute, and every
 * child stamped with _menuItemId and _transId. The methods read _headerData, _footerData,
 * _bodyDataSource and _billsAdjustmentsDataSource. The order of calls matters in two places.
 * GetProductsDataXElementRowWise renumbers the RNo of the body rows, and
 * GetPendingBalanceDataXElement advances the shared _pendingId counter each time it needs a new
 * pending id.
 */
using System;

using System.Xml.Linq;
using System.Xml.XPath;

using BrivaVio;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Builds a Header element with exactly one HeaderData child, filled from _headerData plus
        /// one _footerData value (ApplyTotalBillDisc). Each string-valued property passed here must
        /// be non-null, because the XAttribute constructor throws on a null value. Each nested
        /// object such as Branch or Party must also be set before its Id is read.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement Headers = new XElement("Header");

            // Attribute names are the keys written out, and several do not match the property they
            // read (WarehouseId takes COTQ, DepartmentId takes PaymentMode.Id, BeatId takes
            // ApplyTotalBillDisc). Keep each pair as it stands unless the reading side changes
            // too. VATAccountId, RoundoffAccountId, TaxTypeId and CSTAccountId are always 0, and
            // BRSStatus is always empty.
            XElement HeaderDatas = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", _headerData.COTQ),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.PaymentMode.Id),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", _headerData.CashBillAccount.Id),
                new XAttribute("ProfitCentreId", _headerData.NonInventory),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", _headerData.CopyVNoTransId),
                new XAttribute("BeatId", _footerData.ApplyTotalBillDisc),
                new XAttribute("RouteId", _headerData.IsCashBill),

                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.IsEWaybill),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.InvoiceMode.Id),
                new XAttribute("BEDAccountId", _headerData.IsEInvoice),
                new XAttribute("EdCessAccountId", _headerData.TCSAccount.Id),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", _headerData.DeliveryDateAsyyyyMMdd));

            Headers.Add(HeaderDatas);

            return Headers;
        }

        /// <summary>
        /// Builds one ProductsData element per body row, except the last row of _bodyDataSource.
        /// Each element mixes row values with header-level values such as Location, Agent,
        /// Transporter, Division and StorageBin, so the same header ids repeat on every line.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement Lines = new XElement("Products");

            // rNo is both the loop guard and the 1-based row number written to each line.
            // surcharge and surchargeRate are reused across rows and reset at the top of each row.
            int rNo = 0;
            decimal surchargeRate = 0;
            decimal surcharge = 0;

            foreach (AccountingSalesBodyData mPRows in _bodyDataSource)
            {
                // Admits only the first Count - 1 rows. With 3 rows, rNo goes 0→1 and 1→2, then 2
                // < 2 fails, so the third row is left out. With 0 or 1 rows, nothing is written
                // and the Products element stays empty.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    // Writes the new number back onto the source row, so this call changes RNo on
                    // the items of _bodyDataSource itself, not just the XML.
                    mPRows.RNo = rNo;

                    // Reset per row so a value from the previous row's branch cannot carry over.
                    surcharge = 0;
                    surchargeRate = 0;

                    // For the MRPCSDRMRP and MRPMRP tax types, the cess values are used; for any
                    // other tax type, the EdCess values are used. In both cases surcharge holds
                    // the rate and surchargeRate the amount: they go to EdCessRate and EdCess
                    // respectively.
                    if (mPRows.taxTypeId.Equals(Convert.ToInt32(TaxType.MRPCSDRMRP)) || mPRows.taxTypeId.Equals(Convert.ToInt32(TaxType.MRPMRP)))
                    {
                        surcharge = mPRows.CessRate;
                        surchargeRate = mPRows.Cess;
                    }
                    else
                    {
                        surcharge = mPRows.EdCessRate;
                        surchargeRate = mPRows.EdCess;
                    }

                    // DueDate and Date3 come from the local clock in yyyy-MM-dd at the moment of
                    // the call, not from the document date. Two calls either side of midnight give
                    // different values.
                    XElement linerows = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rNo),
                                new XAttribute("PendingId", mPRows.PendingId),
                                new XAttribute("ProductId", mPRows.Product.Id),
                                new XAttribute("ContraAccountId", mPRows.ContraAccount.Id),
                                new XAttribute("UnitId", mPRows.Unit.Id),
                                new XAttribute("Qty", mPRows.Qty),
                                new XAttribute("CF", mPRows.CF),
                                new XAttribute("FreeUnitId", mPRows.FreeUnit.Id),
                                new XAttribute("FreeCF", mPRows.FreeCF),
                                new XAttribute("FreeQty", mPRows.FreeQty),
                                new XAttribute("MRP", mPRows.MRP),
                                new XAttribute("MRPAmount", mPRows.MRPAmount),
                                new XAttribute("Rate", mPRows.Rate),
                                new XAttribute("Gross", mPRows.Gross),
                                new XAttribute("DiscRate", mPRows.DiscRate),
                                new XAttribute("Disc", mPRows.Disc),
                                new XAttribute("AddlDiscRate", mPRows.AddlDiscRate),
                                new XAttribute("AddlDisc", mPRows.AddlDisc),
                                new XAttribute("GrossMinusDisc", mPRows.GrossMinusDisc),
                                new XAttribute("AssVal", mPRows.AssVal),
                                new XAttribute("ServiceTaxRate", mPRows.STRate),
                                new XAttribute("ServiceTax", mPRows.ST),
                                new XAttribute("BEDRate", mPRows.MinRate),
                                new XAttribute("BED", mPRows.BillDisc),
                                new XAttribute("EdCessRate", surcharge),
                                new XAttribute("EdCess", surchargeRate),
                                new XAttribute("SHEdCessRate", mPRows.WHTRate),
                                new XAttribute("SHEdCess", mPRows.WHT),
                                new XAttribute("CSTRate", mPRows.CSTRate),
                                new XAttribute("CST", mPRows.CST),
                                new XAttribute("VATRate", mPRows.VATRate),
                                new XAttribute("VAT", mPRows.VAT),
                                new XAttribute("Net", mPRows.Net),

                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", _headerData.Agent.Id),
                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                new XAttribute("ExecutiveId", mPRows.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", _headerData.Division.Id),
                                new XAttribute("ProjectId", mPRows.IsFQ),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", mPRows.IsUnique),
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("AreaId", mPRows.Brand.Id),
                                new XAttribute("BeatId", mPRows.Category.Id),
                                new XAttribute("RouteId", mPRows.SubCategory.Id),
                                new XAttribute("LineInfo", mPRows.LineInfo),

                                new XAttribute("SizeId", mPRows.Size.Id),
                                new XAttribute("ColorId", mPRows.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", mPRows.Narration1),
                                new XAttribute("Narration2", mPRows.PartNo2),
                                new XAttribute("Narration3", mPRows.ConsignmentNo),
                                new XAttribute("Narration4", mPRows.Narration4),
                                new XAttribute("Narration5", mPRows.Narration5),
                                new XAttribute("Date1", mPRows.ExpiryDateAsString),
                                new XAttribute("Date2", mPRows.DeliveryDateAsyyyyMMdd),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", mPRows.MaxRate),
                                new XAttribute("CustomsDuty", mPRows.NLC),
                                new XAttribute("AddlDutyRate", mPRows.AddlCommissionRate),
                                new XAttribute("AddlDuty", mPRows.PAVPQty),
                                new XAttribute("TypeId", mPRows.Type.Id),
                                new XAttribute("SubTypeId", mPRows.SubType.Id),
                                new XAttribute("StyleId", mPRows.Style.Id),
                                new XAttribute("VariantId", mPRows.Variant.Id),
                                new XAttribute("MarginRate", mPRows.MarginPercentage),
                                new XAttribute("SDiscRate", mPRows.SaleDiscPercentage),
                                new XAttribute("RackId", mPRows.Rack.Id),
                                new XAttribute("StyleNo", mPRows.StyleNo),
                                new XAttribute("UPLUG", mPRows.UPLUG));

                    Lines.Add(linerows);
                }
            }

            return Lines;
        }

        /// <summary>
        /// Builds the Body fragment with one BodyData element per body row, again skipping the last
        /// row. Each element carries the package unit id, product id, PkgCF and ConversionQty under
        /// the Fee attribute names, and fixed zeros for the payment-related attributes.
        /// </summary>
        public XElement GetProductPackageUnitXElement()
        {
            XElement Lines = new XElement("Body");

            int rNo = 0;
            foreach (AccountingSalesBodyData mPku in _bodyDataSource)
            {
                // Same Count - 1 guard as the products method, so both fragments number the same
                // rows 1..Count-1. Unlike that method, this loop does not write rNo back onto the
                // rows.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;

                    XElement linerows = new XElement("BodyData",
                           new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("FeeComponentId", mPku.PkgUnit.Id),
                            new XAttribute("FeeAccountId", mPku.Product.Id),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("FeeAmount", mPku.PkgCF),
                            new XAttribute("LateFeeAmount", mPku.ConversionQty),
                            new XAttribute("PayableAmount", 0.0M),
                            new XAttribute("AmountPaid", 0.0M),
                            new XAttribute("Discount", 0.0M),
                            new XAttribute("BalanceDue", 0.0M),
                            new XAttribute("ReasonId", 0),
                            new XAttribute("FeeStructureId", 0),
                            new XAttribute("LineInfo", mPku.LineInfo));

                    Lines.Add(linerows);
                }
            }

            return Lines;
        }

        /// <summary>
        /// Returns a TCS element that gets a single TCSData child only when the footer's TCSAmount
        /// is above zero. For a zero or negative amount, the empty TCS element is returned.
        /// </summary>
        public XElement GetTCSDataXElement()
        {
            XElement tcsElement = new XElement("TCS");

            if (_footerData.TCSAmount > 0.00M)
            {
                // RNo is fixed at 0 since there is at most one row. PrincipalAmount,
                // InterestAmount and InstallmentAmount carry the TCS eligible amount, rate and
                // amount, and LineInfo carries PartyTurnover.
                XElement tcsElementRow = new XElement("TCSData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 0),
                    new XAttribute("AgreementNo", 0),
                    new XAttribute("InstallmentNo", 0),
                    new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                    new XAttribute("PrincipalAmount", _footerData.TCSEligibleAmt),
                    new XAttribute("InterestAmount", _footerData.TCSRate),
                    new XAttribute("InstallmentAmount", _footerData.TCSAmount),
                    new XAttribute("LineInfo", _headerData.PartyTurnover));

                tcsElement.Add(tcsElementRow);
            }

            return tcsElement;
        }

        /// <summary>
        /// Builds the Pending fragment from two independent parts. The first is at most one balance
        /// row for the party, based on the footer balance. The second, when DMS applies, is one
        /// quantity row per body row except the last. Either part can be absent, so the returned
        /// Pending element may be empty.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement PendingElements = new XElement("Pending");

            PartyMstData mPD = lh.GetPartyMstData(_headerData.Party.Id);

            // The balance row is written only when the party record's BaseData.TypeId is none of
            // Group, Ledger or TradingItem. If GetPartyMstData returns null, reading BaseData here
            // throws.
            if (!mPD.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Group)) &&
                !mPD.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Ledger)) &&
                !mPD.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.TradingItem)))
            {
                // A zero balance leaves nothing outstanding, so no balance row is added.
                if (_footerData.Balance != 0.00M)
                {
                    int pendingType = 0;
                    // The sign picks the pending type and Math.Abs below stores the size. For
                    // example, a balance of -250.00 gives CreditOutstanding with PendingValue
                    // 250.00, and +250.00 gives DebitOutstanding with the same value.
                    if (_footerData.Balance > 0.00M)
                    {
                        pendingType = Convert.ToInt32(PendingType.DebitOutstanding);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(PendingType.CreditOutstanding);
                    }

                    long pendingId = 0;
                    // A footer with no pending id takes the next value of the shared _pendingId
                    // counter. The new id is not written back to _footerData, so another call to
                    // this method allocates a further id. A nonzero FooterPendingId is reused as
                    // is.
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId += 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;

                    // RNo is always 1 for the balance row. The DMS rows below also start at 1 and
                    // are told apart by PendingTypeId.
                    XElement PendingElementsRow = new XElement("PendingData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("PendingId", pendingId),
                           new XAttribute("RNo", 1),
                           new XAttribute("PendingTypeId", pendingType),
                           new XAttribute("PendingBranchId", _headerData.Branch.Id),
                           new XAttribute("PendingBaseId", _headerData.Party.Id),
                           new XAttribute("PendingItemId", 0),
                           new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                           new XAttribute("PendingToBranchId", 0));
                    PendingElements.Add(PendingElementsRow);
                }
            }
            // DMS rows are added only when the EnableDMS login option is on and the header's
            // GPFDMS equals 1. This check runs whether or not the party type check above passed.
            if (TalleTor.Constants.LoginUserOptions.EnableDMS && _headerData.GPFDMS.Equals(1))
            {
                // PendingToBranchId defaults to the string "0" and is replaced by the
                // stored-procedure result only when that result is non-empty. It is written as a
                // string here, while the balance row writes the number 0.
                string branchName = "0";
                XElement structureData = new XElement("MstData",
                                    new XAttribute("MstId", _headerData.Party.Id)
                                   );
                string tempString = dch.GetResultFromDataBase(SPName.IDC_GetPartInfoAdditionalString.ToString(), structureData, TransType.Dealers.ToString());
                if (!string.IsNullOrEmpty(tempString))
                {
                    branchName = tempString;
                }
                // Same Count - 1 guard as the product fragments, so the DMS rows line up with
                // ProductsData rows 1..Count-1.
                int rNo = 0;
                foreach (AccountingSalesBodyData bodyData in _bodyDataSource)
                {
                    if (rNo < _bodyDataSource.Count - 1)
                    {
                        rNo += 1;

                        long pendingId = 0;
                        // Same id rule as the footer: a zero BodyPendingId takes the next
                        // _pendingId without storing it on the row, and a nonzero one is reused.
                        if (bodyData.BodyPendingId == 0)
                        {
                            _pendingId += 1;
                            pendingId = _pendingId;
                        }
                        else
                            pendingId = bodyData.BodyPendingId;

                        // PendingValue is the row quantity in base units and PendingItemId the
                        // product, so each row records how much of one product is pending for the
                        // party.
                        XElement PendingElementsRow = new XElement("PendingData",
                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("PendingId", pendingId),
                               new XAttribute("RNo", rNo),
                               new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.IDCProductsNetQty)),
                               new XAttribute("PendingBranchId", _headerData.Branch.Id),
                               new XAttribute("PendingBaseId", _headerData.Party.Id),
                               new XAttribute("PendingItemId", bodyData.Product.Id),
                               new XAttribute("PendingValue", bodyData.QtyInBase),
                               new XAttribute("PendingToBranchId", branchName)
                           );

                        PendingElements.Add(PendingElementsRow);
                    }
                }
            }

            return PendingElements;
        }

        /// <summary>
        /// Builds the PendingSetoff fragment from two lists into one parent: qualifying body rows
        /// first, then bill adjustments. Each part is numbered from 1 on its own.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement PendingSetOffElements = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (AccountingSalesBodyData mPRows in _bodyDataSource)
            {
                // A body row sets off a pending entry only when it came from one (PendingTypeId >
                // 0) whose type is neither Sales nor SalesReturn, and its base quantity is
                // positive. This loop has no Count - 1 guard, so the last row is checked too. rNo
                // counts only the rows that pass.
                if (mPRows.PendingTypeId > 0 && !mPRows.PendingTypeId.Equals(Convert.ToInt32(PendingType.Sales)) && !mPRows.PendingTypeId.Equals(Convert.ToInt32(PendingType.SalesReturn)) && mPRows.QtyInBase > 0.00M)
                {
                    rNo += 1;
                    XElement PendingSetOffElementsRow = new XElement("PendingSetoffData",
                           new XAttribute("PendingId", mPRows.PendingId),
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", rNo),
                           new XAttribute("PendingSetoffValue", mPRows.QtyInBase)
                       );

                    PendingSetOffElements.Add(PendingSetOffElementsRow);
                }
            }

            // Restarts numbering so the bill adjustments get RNo 1, 2, … independently of the body
            // rows above.
            rNo = 0;
            foreach (BillsAdjustmentsData mPRows in _billsAdjustmentsDataSource)
            {
                // Only positive adjustments produce a set-off row; zero or negative ones are
                // skipped and do not consume a row number.
                if (mPRows.Adjustments > 0.00M)
                {
                    rNo += 1;
                    XElement PendingSetOffElementsRow = new XElement("PendingSetoffData",
                           new XAttribute("PendingId", mPRows.PendingId),
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", rNo),
                           new XAttribute("PendingSetoffValue", mPRows.Adjustments)
                       );

                    PendingSetOffElements.Add(PendingSetOffElementsRow);
                }
            }

            return PendingSetOffElements;
        }
    }
}
