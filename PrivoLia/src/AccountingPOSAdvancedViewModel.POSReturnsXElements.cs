/*
 * Turns the current POS return into LINQ to XML elements. It covers the header in _headerData, the
 * body rows in _bodyDataSource, the card payments in _cardsDataSource and the charge/deduction
 * entries in _chargesDeductionDataSource. Each section gets one root element holding one child per
 * record, with every value written as an attribute. The methods read shared view-model state
 * (_menuItemId, _transId, _headerData, _summaryData) and only change one thing: both products
 * methods write each emitted row's number back into item.RNo. Products and stock-ledger rows are
 * numbered by the same rule, counting only rows with a positive quantity, so their row numbers
 * agree. Ledger entries go through VoucherDataHelper as credits per line, followed by round-off
 * and charge/deduction entries.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {
        /// <summary>
        /// Builds a PaymentCard element with one PaymentCardData child per entry in
        /// _cardsDataSource, in list order. No entry is filtered out, and an empty list yields a
        /// PaymentCard element with no children.
        /// </summary>
        public XElement GetPaymentCardDataXElement()
        {
            var XElementForCardData = new XElement("PaymentCard");
            // Gives each card its 1-based position, written to MemberId; for example, the third
            // card in the list gets MemberId 3.
            int i = 0;
            foreach (var item in _cardsDataSource)
            {
                i++;
                // The card number goes into AgreementNo, the approval number into Father and the
                // amount into TotalAmount. Age, the interest attributes and FinanceAccountId are
                // fixed at zero. Both date attributes hold today's local date formatted as
                // yyyy-MM-dd, not a date taken from the header.
                var XElementData = new XElement("PaymentCardData"
                                    , new XAttribute("MenuItemId", _menuItemId)
                                    , new XAttribute("TransId", _transId)
                                    , new XAttribute("AgreementNo", item.CardNo)
                                    , new XAttribute("MemberId", i)
                                    , new XAttribute("Age", 0)
                                    , new XAttribute("Father", item.ApprovalNo)
                                    , new XAttribute("BusinessType", string.Empty)
                                    , new XAttribute("TotalAmount", item.Amount)
                                    , new XAttribute("InterestRate", 0)
                                    , new XAttribute("Interest", 0)
                                    , new XAttribute("FinanceAccountId", 0)
                                    , new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("TotalInterest", 0)
                                    , new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    );
                // Each card record is added as soon as it is built, so child order matches the
                // order of _cardsDataSource.
                XElementForCardData.Add(XElementData);
            }
            return XElementForCardData;
        }

        /// <summary>
        /// Builds a Header element with exactly one HeaderData child describing the whole return.
        /// Most values are the Id of an object chosen in _headerData; the rest are fixed zeros,
        /// empty strings or today's date.
        /// </summary>
        public XElement GetHeaderDataXElementForPOSReturns()
        {
            var XElementForHeaderData = new XElement("Header");
            // Several attributes carry values whose names differ from the attribute. AreaId holds
            // AgainstInvNo converted to an integer, TransporterId holds the cash account's Id,
            // OrderVNoId holds _summaryData.Inclusive converted to an integer, and MRVNoId holds
            // MrVNo. Convert.ToInt32 throws when its input can't be converted, which aborts the
            // whole header. Every header object whose Id is read must be set, or reading its Id
            // throws. XAttribute throws ArgumentNullException on a null value, so Remarks, Broker,
            // Waybill, Vehicle and Driver must not be null.
            var XElementData = new XElement("HeaderData"
                                    , new XAttribute("MenuItemId", _menuItemId)
                                    , new XAttribute("TransId", _transId)
                                    , new XAttribute("Date", _headerData.DateAsString)
                                    , new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("BranchId", _headerData.Branch.Id)
                                    , new XAttribute("LocationId", _headerData.Location.Id)
                                    , new XAttribute("WarehouseId", 0)
                                    , new XAttribute("AccountId", _headerData.Party.Id)
                                    , new XAttribute("ContraAccountId", _headerData.SalesAccount.Id)
                                    , new XAttribute("VATAccountId", _headerData.VATAccount.Id)
                                    , new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id)
                                    , new XAttribute("VoucherTypeId", _headerData.VoucherType.Id)
                                    , new XAttribute("ExecutiveId", _headerData.Executive.Id)
                                    , new XAttribute("DepartmentId", 0)
                                    , new XAttribute("DivisionId", _headerData.Division.Id)
                                    , new XAttribute("ProjectId", 0)
                                    , new XAttribute("ProfitCentreId", 0)
                                    , new XAttribute("CostCentreId", 0)
                                    , new XAttribute("AreaId", Convert.ToInt32(_headerData.AgainstInvNo))
                                    , new XAttribute("BeatId", 0)
                                    , new XAttribute("RouteId", 0)
                                    , new XAttribute("TaxTypeId", 0)
                                    , new XAttribute("PriceListId", _headerData.PriceList.Id)
                                    , new XAttribute("AgentId", _headerData.Agent.Id)
                                    , new XAttribute("TransporterId", _headerData.CashAccount.Id)
                                    , new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive))
                                    , new XAttribute("MRVNoId", _headerData.MrVNo)
                                    , new XAttribute("RefBillNo", string.Empty)
                                    , new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("LRNo", string.Empty)
                                    , new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("Remarks", _headerData.Remarks)
                                    , new XAttribute("CSTAccountId", _headerData.CSTAccount.Id)
                                    , new XAttribute("TaxClassId", _headerData.TaxClass.Id)
                                    , new XAttribute("ServiceTaxAccountId", 0)
                                    , new XAttribute("BEDAccountId", 0)
                                    , new XAttribute("EdCessAccountId", 0)
                                    , new XAttribute("SHEdCessAccountId", 0)
                                    , new XAttribute("Broker", _headerData.Broker)
                                    , new XAttribute("Waybill", _headerData.Waybill)
                                    , new XAttribute("Vehicle", _headerData.Vehicle)
                                    , new XAttribute("Driver", _headerData.Driver)
                                    , new XAttribute("CurrencyId", _headerData.Currency.Id)
                                    , new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id)
                                    , new XAttribute("ExchangeRate", _headerData.ExchangeRate)
                                    , new XAttribute("BinId", _headerData.StorageBin.Id)
                                    , new XAttribute("BRSStatus", string.Empty)
                                    , new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                    );
            // The root wraps a single record, so the header section of the document always has
            // exactly one HeaderData child.
            XElementForHeaderData.Add(XElementData);

            return XElementForHeaderData;
        }

        /// <summary>
        /// Builds the Products element for a return entered row by row. PendingId is always 0 here,
        /// and that is the only attribute in which this method differs from
        /// GetProductsDataXElementRowWiseForPOSReturnsAgainstInv; the filtering and numbering rules
        /// are the same.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOSReturns()
        {
            var XElementForProductsData = new XElement("Products");
            // Counts only rows that are emitted, so the numbering has no gaps. For example, with
            // body quantities 2, 0 and 5, the first and third rows get RNo 1 and 2 and the second
            // row is left out.
            int RNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // Rows with a zero or negative quantity are skipped entirely: they get no product
                // record and their RNo is not touched.
                if (item.Qty > 0)
                {
                    RNo++;
                    // Writes the number back onto the body row, a side effect on _bodyDataSource.
                    // Each call renumbers the positive rows in the same way, so calling either
                    // products method more than once gives the same values.
                    item.RNo = RNo;
                    // Line amounts (gross, discount, assessable value, taxes, net) are copied from
                    // the row as already calculated; nothing is recomputed here. Location and bin
                    // come from the header. Several columns carry values whose names differ from
                    // the attribute: LineInfo holds SKUCode, Narration2 and Narration3 hold
                    // EANCode and PLUCode, and Date1 holds the expiry date string.
                    // CustomsDutyRate, CustomsDuty and AddlDutyRate hold SalesRate,
                    // Disc1Percentage and Disc2Percentage.
                    var XElementData = new XElement("ProductsData"
                                    , new XAttribute("MenuItemId", _menuItemId)
                                    , new XAttribute("TransId", _transId)
                                    , new XAttribute("RNo", RNo)
                                    , new XAttribute("PendingId", 0)
                                    , new XAttribute("ProductId", item.Product.Id)
                                    , new XAttribute("ContraAccountId", item.SalesAccount.Id)
                                    , new XAttribute("UnitId", item.Unit.Id)
                                    , new XAttribute("Qty", item.Qty)
                                    , new XAttribute("CF", item.CF)
                                    , new XAttribute("FreeUnitId", 0)
                                    , new XAttribute("FreeCF", 0)
                                    , new XAttribute("FreeQty", 0)
                                    , new XAttribute("MRP", item.MRP)
                                    , new XAttribute("MRPAmount", item.MRPAmount)
                                    , new XAttribute("Rate", item.Rate)
                                    , new XAttribute("Gross", item.Gross)
                                    , new XAttribute("DiscRate", item.DiscRate)
                                    , new XAttribute("Disc", item.Disc)
                                    , new XAttribute("AddlDiscRate", 0)
                                    , new XAttribute("AddlDisc", 0)
                                    , new XAttribute("GrossMinusDisc", item.GrossMinusDisc)
                                    , new XAttribute("AssVal", item.AssVal)
                                    , new XAttribute("ServiceTaxRate", item.STRate)
                                    , new XAttribute("ServiceTax", item.ST)
                                    , new XAttribute("BEDRate", 0)
                                    , new XAttribute("BED", 0.0)
                                    , new XAttribute("EdCessRate", item.CessRate)
                                    , new XAttribute("EdCess", item.Cess)
                                    , new XAttribute("SHEdCessRate", 0)
                                    , new XAttribute("SHEdCess", 0)
                                    , new XAttribute("CSTRate", item.CSTRate)
                                    , new XAttribute("CST", item.CST)
                                    , new XAttribute("VATRate", item.VATRate)
                                    , new XAttribute("VAT", item.VAT)
                                    , new XAttribute("Net", item.Net)
                                    , new XAttribute("LocationId", _headerData.Location.Id)
                                    , new XAttribute("WarehouseId", 0)
                                    , new XAttribute("AgentId", 0)
                                    , new XAttribute("TransporterId", 0)
                                    , new XAttribute("ExecutiveId", 0)
                                    , new XAttribute("DepartmentId", 0)
                                    , new XAttribute("DivisionId", 0)
                                    , new XAttribute("ProjectId", 0)
                                    , new XAttribute("ProfitCentreId", 0)
                                    , new XAttribute("CostCentreId", 0)
                                    , new XAttribute("BinId", _headerData.StorageBin.Id)
                                    , new XAttribute("AreaId", 0)
                                    , new XAttribute("BeatId", 0)
                                    , new XAttribute("RouteId", 0)
                                    , new XAttribute("LineInfo", item.SKUCode)
                                    , new XAttribute("SizeId", 0)
                                    , new XAttribute("ColorId", 0)
                                    , new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("Narration1", item.Narration1)
                                    , new XAttribute("Narration2", item.EANCode)
                                    , new XAttribute("Narration3", item.PLUCode)
                                    , new XAttribute("Narration4", string.Empty)
                                    , new XAttribute("Narration5", string.Empty)
                                    , new XAttribute("Date1", item.ExpiryDateAsString)
                                    , new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("CustomsDutyRate", item.SalesRate)
                                    , new XAttribute("CustomsDuty", item.Disc1Percentage)
                                    , new XAttribute("AddlDutyRate", item.Disc2Percentage)
                                    , new XAttribute("AddlDuty", 0)
                                    , new XAttribute("TypeId", 0)
                                    , new XAttribute("SubTypeId", 0)
                                    , new XAttribute("StyleId", 0)
                                    , new XAttribute("VariantId", 0)
                                    , new XAttribute("MarginRate", 0)
                                    , new XAttribute("SDiscRate", 0)
                                    , new XAttribute("RackId", 0)
                                    , new XAttribute("StyleNo", string.Empty)
                                    , new XAttribute("UPLUG", 0)
                                    );
                    XElementForProductsData.Add(XElementData);
                }
            }
            // When no row has a positive quantity, the Products element is returned with no
            // children.
            return XElementForProductsData;
        }

        /// <summary>
        /// Builds the Products element for a return made against an earlier invoice. It differs
        /// from GetProductsDataXElementRowWiseForPOSReturns only in writing item.AgainstRNo to
        /// PendingId instead of 0. The two attribute lists are otherwise identical, so a change to
        /// the row layout in one usually needs the same change in the other.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOSReturnsAgainstInv()
        {
            var XElementForProductsData = new XElement("Products");
            int RNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // Applies the same positive-quantity filter as the other products method, so a row
                // with Qty 0 is dropped even if it carries an AgainstRNo.
                if (item.Qty > 0)
                {
                    RNo++;
                    // Overwrites the row's RNo with its position among the emitted rows, just as
                    // the other products method does.
                    item.RNo = RNo;
                    // PendingId takes the row's AgainstRNo as it stands; all other values are the
                    // same as in the row-wise method.
                    var XElementData = new XElement("ProductsData"
                                    , new XAttribute("MenuItemId", _menuItemId)
                                    , new XAttribute("TransId", _transId)
                                    , new XAttribute("RNo", RNo)
                                    , new XAttribute("PendingId", item.AgainstRNo)
                                    , new XAttribute("ProductId", item.Product.Id)
                                    , new XAttribute("ContraAccountId", item.SalesAccount.Id)
                                    , new XAttribute("UnitId", item.Unit.Id)
                                    , new XAttribute("Qty", item.Qty)
                                    , new XAttribute("CF", item.CF)
                                    , new XAttribute("FreeUnitId", 0)
                                    , new XAttribute("FreeCF", 0)
                                    , new XAttribute("FreeQty", 0)
                                    , new XAttribute("MRP", item.MRP)
                                    , new XAttribute("MRPAmount", item.MRPAmount)
                                    , new XAttribute("Rate", item.Rate)
                                    , new XAttribute("Gross", item.Gross)
                                    , new XAttribute("DiscRate", item.DiscRate)
                                    , new XAttribute("Disc", item.Disc)
                                    , new XAttribute("AddlDiscRate", 0)
                                    , new XAttribute("AddlDisc", 0)
                                    , new XAttribute("GrossMinusDisc", item.GrossMinusDisc)
                                    , new XAttribute("AssVal", item.AssVal)
                                    , new XAttribute("ServiceTaxRate", item.STRate)
                                    , new XAttribute("ServiceTax", item.ST)
                                    , new XAttribute("BEDRate", 0)
                                    , new XAttribute("BED", 0.0)
                                    , new XAttribute("EdCessRate", item.CessRate)
                                    , new XAttribute("EdCess", item.Cess)
                                    , new XAttribute("SHEdCessRate", 0)
                                    , new XAttribute("SHEdCess", 0)
                                    , new XAttribute("CSTRate", item.CSTRate)
                                    , new XAttribute("CST", item.CST)
                                    , new XAttribute("VATRate", item.VATRate)
                                    , new XAttribute("VAT", item.VAT)
                                    , new XAttribute("Net", item.Net)
                                    , new XAttribute("LocationId", _headerData.Location.Id)
                                    , new XAttribute("WarehouseId", 0)
                                    , new XAttribute("AgentId", 0)
                                    , new XAttribute("TransporterId", 0)
                                    , new XAttribute("ExecutiveId", 0)
                                    , new XAttribute("DepartmentId", 0)
                                    , new XAttribute("DivisionId", 0)
                                    , new XAttribute("ProjectId", 0)
                                    , new XAttribute("ProfitCentreId", 0)
                                    , new XAttribute("CostCentreId", 0)
                                    , new XAttribute("BinId", _headerData.StorageBin.Id)
                                    , new XAttribute("AreaId", 0)
                                    , new XAttribute("BeatId", 0)
                                    , new XAttribute("RouteId", 0)
                                    , new XAttribute("LineInfo", item.SKUCode)
                                    , new XAttribute("SizeId", 0)
                                    , new XAttribute("ColorId", 0)
                                    , new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("Narration1", item.Narration1)
                                    , new XAttribute("Narration2", item.EANCode)
                                    , new XAttribute("Narration3", item.PLUCode)
                                    , new XAttribute("Narration4", string.Empty)
                                    , new XAttribute("Narration5", string.Empty)
                                    , new XAttribute("Date1", item.ExpiryDateAsString)
                                    , new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("CustomsDutyRate", item.SalesRate)
                                    , new XAttribute("CustomsDuty", item.Disc1Percentage)
                                    , new XAttribute("AddlDutyRate", item.Disc2Percentage)
                                    , new XAttribute("AddlDuty", 0)
                                    , new XAttribute("TypeId", 0)
                                    , new XAttribute("SubTypeId", 0)
                                    , new XAttribute("StyleId", 0)
                                    , new XAttribute("VariantId", 0)
                                    , new XAttribute("MarginRate", 0)
                                    , new XAttribute("SDiscRate", 0)
                                    , new XAttribute("RackId", 0)
                                    , new XAttribute("StyleNo", string.Empty)
                                    , new XAttribute("UPLUG", 0)
                                    );
                    XElementForProductsData.Add(XElementData);
                }
            }
            return XElementForProductsData;
        }

        /// <summary>
        /// Builds the Ledger element in three stages. First, for each body row, it adds up to four
        /// entries sharing that row's RNoM: assessable value, service tax, VAT or CST, and cess,
        /// each only when non-zero. Then it adds one round-off entry, then the charge/deduction
        /// entries. Every entry is built by VoucherDataHelper.AddLedgerDataXElement, which receives
        /// the root element as its first argument; its return value is not used.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPOSReturns()
        {
            var XElementForLedgerData = new XElement("Ledger");
            // RNoM counts every body row, including zero-quantity ones, unlike the products
            // numbering. When such rows exist, the ledger row numbers differ from the ProductsData
            // RNo values. For example, with quantities 2, 0 and 5, the third row is RNoM 3 but RNo
            // 2.
            int RNoM = 0;
            foreach (var item in _bodyDataSource)
            {
                // RNoM starts at 0 and rises by one per row, so this condition holds for every row
                // of the list.
                if (RNoM < _bodyDataSource.Count)
                {
                    RNoM++;
                    //Sales A/c Cr 
                    if (item.AssVal != 0)
                    {
                        // The entry puts 0 in the argument slot that the round-off call below
                        // fills with its debit, and the amount in its credit slot, so the line is
                        // posted as a credit. The converted amount comes ready-made from
                        // AssValInCC, whereas the tax entries below compute theirs from the header
                        // exchange rate.
                        VoucherDataHelper vdh = new VoucherDataHelper();
                        vdh.AddLedgerDataXElement(XElementForLedgerData
                                , _menuItemId
                                , _transId
                                , RNoM
                                , _headerData.DateAsyyyyMMdd
                                , _headerData.Branch.Id
                                , _headerData.Party.Id
                                , _headerData.SalesAccount.Id
                                , 0
                                , item.AssVal
                                , item.LineInfo
                                , 0
                                , 0
                                , item.AssValInCC);
                    }

                    //Service Tax Ledger
                    if (item.ST != 0)
                    {
                        long STAccountId = 0;
                        // Uses the row's own service-tax account when one is set (Id above 0) and
                        // otherwise falls back to the header sales account, so the tax is always
                        // posted somewhere.
                        if (item.STAccountId > 0)
                        {
                            STAccountId = item.STAccountId;
                        }
                        else
                        {
                            STAccountId = _headerData.SalesAccount.Id;
                        }

                        // The converted amount is the tax times the header exchange rate; for
                        // example, ST 18 at rate 1.5 gives 27.
                        var STInCC = item.ST * _headerData.ExchangeRate;
                        VoucherDataHelper vdh = new VoucherDataHelper();
                        vdh.AddLedgerDataXElement(XElementForLedgerData
                                , _menuItemId
                                , _transId
                                , RNoM
                                , _headerData.DateAsyyyyMMdd
                                , _headerData.Branch.Id
                                , _headerData.Party.Id
                                , STAccountId
                                , 0
                                , item.ST
                                , item.LineInfo
                                , 0
                                , 0
                                , STInCC);
                    }

                    //VAT/CST Ledger
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        // VAT and CST share one entry. When both are non-zero only VAT is posted,
                        // because the VAT branch is checked first; for example, VAT 5 and CST 2
                        // posts 5 to the VAT account and nothing for the CST.
                        decimal VatCST = 0;
                        decimal VatCSTInCC = 0;
                        // Holds whichever account is chosen below, VAT or CST, with the same
                        // fallback to the header sales account when the row's own account Id is 0
                        // or less.
                        long CSTAccountId = 0;
                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                CSTAccountId = item.VATAccountId;
                            }
                            else
                            {
                                CSTAccountId = _headerData.SalesAccount.Id;
                            }

                            VatCST = item.VAT;
                            VatCSTInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            // Reached only when VAT is zero and CST is non-zero; the CST amount
                            // and its converted value replace the VAT ones.
                            if (item.CSTAccountId > 0)
                            {
                                CSTAccountId = item.CSTAccountId;
                            }
                            else
                            {
                                CSTAccountId = _headerData.SalesAccount.Id;
                            }

                            VatCST = item.CST;
                            VatCSTInCC = item.CST * _headerData.ExchangeRate;
                        }

                        VoucherDataHelper vdh = new VoucherDataHelper();
                        // Posts the chosen amount as a credit in the same argument layout as the
                        // other per-row entries.
                        vdh.AddLedgerDataXElement(XElementForLedgerData
                               , _menuItemId
                               , _transId
                               , RNoM
                               , _headerData.DateAsyyyyMMdd
                               , _headerData.Branch.Id
                               , _headerData.Party.Id
                               , CSTAccountId
                               , 0
                               , VatCST
                               , item.LineInfo
                               , 0
                               , 0
                               , VatCSTInCC);
                    }

                    //Cess Ledger
                    if (item.Cess != 0)
                    {
                        // Cess follows the same pattern as service tax: the row's cess account if
                        // set, otherwise the sales account. The converted value is cess times the
                        // exchange rate; for example, cess 4 at rate 2 gives 8.
                        long cessAccountId = 0;
                        decimal cess = 0;
                        decimal cessInCC = 0;
                        if (item.CessAccountId > 0)
                        {
                            cessAccountId = item.CessAccountId;
                        }
                        else
                        {
                            cessAccountId = _headerData.SalesAccount.Id;
                        }

                        cess = item.Cess;
                        cessInCC = item.Cess * _headerData.ExchangeRate;

                        VoucherDataHelper vdh = new VoucherDataHelper();
                        vdh.AddLedgerDataXElement(XElementForLedgerData
                               , _menuItemId
                               , _transId
                               , RNoM
                               , _headerData.DateAsyyyyMMdd
                               , _headerData.Branch.Id
                               , _headerData.Party.Id
                               , cessAccountId
                               , 0
                               , cess
                               , item.LineInfo
                               , 0
                               , 0
                               , cessInCC);
                    }
                }
            }

            //Round off Ledger
            if (_summaryData.Roundoff != 0)
            {
                // Round-off is posted once for the whole return, not per row. Only one of Dr or Cr
                // ends up non-zero, chosen by the sign of _summaryData.Roundoff.
                decimal Dr = 0;
                decimal Cr = 0;
                decimal DrInCC = 0;
                decimal CrInCC = 0;
                // A negative round-off becomes a debit of its absolute value and a positive one a
                // credit. For example, Roundoff -0.30 at rate 2 gives Dr 0.30, DrInCC 0.60 and Cr
                // 0.
                if (_summaryData.Roundoff < 0)
                {
                    Dr = Math.Abs(_summaryData.Roundoff);
                    DrInCC = Dr * _headerData.ExchangeRate;
                }
                else
                {
                    Cr = _summaryData.Roundoff;
                    CrInCC = Cr * _headerData.ExchangeRate;
                }

                long AccountId = 0;
                // Falls back to the header sales account when no round-off account is chosen (Id 0
                // or less).
                if (_headerData.RoundoffAccount.Id > 0)
                    AccountId = _headerData.RoundoffAccount.Id;
                else
                    AccountId = _headerData.SalesAccount.Id;

                VoucherDataHelper vdh = new VoucherDataHelper();
                // The row number is fixed at 1 and LineInfo is empty, because this entry belongs
                // to no single body row.
                vdh.AddLedgerDataXElement(XElementForLedgerData
                               , _menuItemId
                               , _transId
                               , 1
                               , _headerData.DateAsyyyyMMdd
                               , _headerData.Branch.Id
                               , _headerData.Party.Id
                               , AccountId
                               , Dr
                               , Cr
                               , string.Empty
                               , 0
                               , DrInCC
                               , CrInCC);
            }

            //Charges and Deductions Ledger
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int RNoCD = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    RNoCD++;
                    // RNoCD is incremented before this check, so the final entry in the list is
                    // passed over. For example, with 3 entries only those numbered 1 and 2 are
                    // posted.
                    if (RNoCD < _chargesDeductionDataSource.Count)
                    {
                        VoucherDataHelper vdh = new VoucherDataHelper();
                        // Deductions go in the debit slot and charges in the credit slot, each
                        // with its converted counterpart taken from the entry. The argument after
                        // LineInfo is 1 here, where every other call passes 0.
                        vdh.AddLedgerDataXElement(XElementForLedgerData
                               , _menuItemId
                               , _transId
                               , RNoCD
                               , _headerData.DateAsyyyyMMdd
                               , _headerData.Branch.Id
                               , _headerData.Party.Id
                               , item.Account.Id
                               , item.Deductions
                               , item.Charges
                               , item.LineInfo
                               , 1
                               , item.DeductionsInCC
                               , item.ChargesInCC);
                    }
                }
            }
            // The returned element holds the per-row entries first, then round-off, then charges
            // and deductions, in the order they were added.
            return XElementForLedgerData;
        }

        /// <summary>
        /// Builds the StockLedger element with one record per body row of positive quantity. Each
        /// record comes from VoucherDataHelper.GetStockLedgerDataXElement and is added to the root.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPOSReturns()
        {
            var XElementForStockLedgerData = new XElement("StockLedger");
            // Uses the same positive-quantity count as the products methods, so each stock
            // record's RNo equals the ProductsData RNo of the same row. Unlike those methods, it
            // does not write the number back to item.RNo.
            int RNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.Qty > 0)
                {
                    RNo++;
                    VoucherDataHelper vdh = new VoucherDataHelper();

                    // Passes the quantity in base units (QtyInBase) rather than the entered Qty,
                    // together with the row's assessable value. The header date is passed as
                    // DateAsString, whereas the ledger entries use DateAsyyyyMMdd.
                    var XElementData = vdh.GetStockLedgerDataXElement(_menuItemId
                                , _transId
                                , RNo
                                , _headerData.DateAsString
                                , _headerData.Branch.Id
                                , _headerData.Location.Id
                                , item.Product.Id
                                , item.QtyInBase
                                , item.AssVal
                                , 0
                                , 0
                                , 0
                                , 0
                                , _headerData.StorageBin.Id
                                , 0
                                , item.SKUCode
                                , 0);

                    XElementForStockLedgerData.Add(XElementData);
                }
            }

            // When no row has a positive quantity, the StockLedger element is returned with no
            // children.
            return XElementForStockLedgerData;
        }
    }
}
