/*
 * Turns the rows of a sales document into XML for saving. One method builds a Products element
 * with a ProductsData child for each filled body row. The other two build a Ledger element of
 * account postings, one for a sale and one for a sales return. Both ledger methods read the same
 * shared state in the same order: body rows, then footer round-off, then charges or deductions,
 * then payments. They differ mainly in which of the helper's two amount slots each value goes
 * into, and in which charge list they read. Building products also writes each kept row's sequence
 * number back into its RNo.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        /// <summary>
        /// This method is used to create arguments for save
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSOC()
        {
            // The root element is returned even when no row qualifies, so an empty grid gives an
            // empty Products element rather than null.
            XElement productsData = new XElement("Products");
            // snoCtr counts only the rows that pass the filter, so numbering has no gaps. For
            // example, rows valid, blank product, valid get RNo 1 and 2.
            int snoCtr = 0;
            foreach (ProductionSalesBodyData obj in _bodyDataSource)
            {
                // A row needs a chosen product and a non-zero quantity. A negative Qty still
                // passes because the test is != 0. Skipped rows keep whatever RNo they already
                // held.
                if (obj.Product.Id > 0 && obj.Qty != 0)
                {
                    // Writing RNo back onto the row object means anything that reads RNo after
                    // this call sees the same numbering as the XML. Skipped rows are not
                    // renumbered.
                    snoCtr += 1; obj.RNo = snoCtr;
                    // Attribute values come from the row, from the header (location, agent,
                    // transporter, storage bin) and from fixed defaults. Some attributes take
                    // values under other names: ServiceTaxRate and ServiceTax carry the row's
                    // EDMRate and EDM, and RouteId carries Reason.Id. Free quantity, BED and
                    // customs duty are written as zero. Each date attribute is the local date at
                    // the moment of the call, in yyyy-MM-dd form, so every row of one call gets
                    // the same date.
                    XElement productsRowData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", snoCtr),
                        new XAttribute("PendingId", obj.PendingId),
                        new XAttribute("ProductId", obj.Product.Id),
                        new XAttribute("ContraAccountId", obj.ContraAccount.Id),
                        new XAttribute("UnitId", obj.Unit.Id),
                        new XAttribute("Qty", obj.Qty),
                        new XAttribute("CF", obj.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", obj.MRP),
                        new XAttribute("MRPAmount", obj.MRPAmount),
                        new XAttribute("Rate", obj.Rate),
                        new XAttribute("Gross", obj.Gross),
                        new XAttribute("DiscRate", obj.DiscRate),
                        new XAttribute("Disc", obj.Disc),
                        new XAttribute("AddlDiscRate", obj.AddlDiscRate),
                        new XAttribute("AddlDisc", obj.AddlDisc),
                        new XAttribute("GrossMinusDisc", obj.GrossMinusDisc),
                        new XAttribute("AssVal", obj.AssVal),
                        new XAttribute("ServiceTaxRate", obj.EDMRate),
                        new XAttribute("ServiceTax", obj.EDM),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", obj.EdCessRate),
                        new XAttribute("EdCess", obj.EdCess),
                        new XAttribute("SHEdCessRate", obj.SHEdCessRate),
                        new XAttribute("SHEdCess", obj.SHEdCess),
                        new XAttribute("CSTRate", obj.CSTRate),
                        new XAttribute("CST", obj.CST),
                        new XAttribute("VATRate", obj.VATRate),
                        new XAttribute("VAT", obj.VAT),
                        new XAttribute("Net", obj.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", obj.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", obj.Reason.Id),
                        new XAttribute("LineInfo", obj.LineInfo),
                        new XAttribute("SizeId", obj.Size.Id),
                        new XAttribute("ColorId", obj.Color.Id),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", string.Empty),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", decimal.Zero),
                        new XAttribute("CustomsDuty", decimal.Zero),
                        new XAttribute("AddlDutyRate", decimal.Zero),
                        new XAttribute("AddlDuty", decimal.Zero),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0) 
                        );
                    // Rows are appended in grid order, so document order matches RNo order.
                    productsData.Add(productsRowData);
                }
            }
            return productsData;
        }

        /// <summary>
        /// This method is used to generate ledger data XElement for rowwise accounting transactions
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            // This element is returned with no children when the posting gate below stays closed.
            XElement ledgerData = new XElement("Ledger");
            int snoCtr = 0;
            // Postings are built when accounting-transaction mode is off entirely, or when it is
            // on and isAT is set. With EnableAT on and isAT false, the method returns an empty
            // Ledger.
            bool isValid = false;
            if (LoginUserOptions.EnableAT == false)
            {
                isValid = true;
            }
            else
            {
                if (isAT)
                {
                    isValid = true;
                }
            }
            if (isValid)
            {
                foreach (ProductionSalesBodyData objBody in _bodyDataSource)
                {
                    // Every pass through this guard raises snoCtr before posting, so the test
                    // admits the first Count - 1 rows and leaves the last row unposted. With four
                    // rows, rows 1 to 3 post as numbers 1 to 3 and row 4 is skipped; with one row,
                    // nothing posts. The number is the row's position, not the RNo from the
                    // products method, so the two differ once an earlier row was left out of the
                    // Products XML.
                    if (snoCtr < _bodyDataSource.Count - 1)
                    {
                        snoCtr += 1;
                        // The assessable value goes to the row's contra account in the first
                        // amount slot. Its currency figure is the row's own AssValInCC, not a
                        // product with the exchange rate. A zero AssVal posts nothing, but the row
                        // still uses up its number.
                        if (objBody.AssVal != 0)
                        {
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, objBody.ContraAccount.Id, objBody.AssVal, 0, objBody.LineInfo, 0, objBody.AssValInCC, 0);
                        }
                        // This reads the footer bill discount, not a line value. The full footer
                        // amount is posted once, on the first line that passes the position check.
                        if (_footerData.BillDisc != decimal.Zero && snoCtr == 1)
                        {
                            // For example, BillDisc 50 at exchange rate 1.5 gives 75. The discount
                            // is posted to the first row's contra account in the second amount
                            // slot, the slot opposite the assessable value.
                            decimal billDiscInCC = _footerData.BillDisc * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, objBody.ContraAccount.Id, 0, _footerData.BillDisc, objBody.LineInfo, 0, 0, billDiscInCC);
                        }
                        // Each duty and cess below follows one pattern. Only a non-zero amount is
                        // posted. It goes to the duty's own account when that id is positive,
                        // otherwise to the row's contra account. The original amount goes in the
                        // first slot and amount times exchange rate goes in the matching currency
                        // argument; for example, 12.50 at rate 80 gives 1000.00.
                        if (objBody.CustomsDuty != 0)
                        {
                            long accountId = 0;
                            if (objBody.CustomsDutyAccountId > 0)
                            {
                                accountId = objBody.CustomsDutyAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            // Despite its name, customsDuty holds the converted figure, while the
                            // unconverted row value is passed in the first amount slot.
                            decimal customsDuty = objBody.CustomsDuty * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objBody.CustomsDuty, 0, objBody.LineInfo, 0, customsDuty, 0);
                        }
                        // The Products XML always writes BED as zero, but this ledger posts
                        // whatever non-zero BED the row holds.
                        if (objBody.BED != 0)
                        {
                            long accountId = 0;
                            if (objBody.BEDAccountId > 0)
                            {
                                accountId = objBody.BEDAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal bed = objBody.BED * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objBody.BED, 0, objBody.LineInfo, 0, bed, 0);
                        }
                        // Education cess uses the same account fallback and conversion as the
                        // duties above.
                        if (objBody.EdCess != 0)
                        {
                            long accountId = 0;
                            if (objBody.EdCessAccountId > 0)
                            {
                                accountId = objBody.EdCessAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal edCess = objBody.EdCess * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objBody.EdCess, 0, objBody.LineInfo, 0, edCess, 0);
                        }
                        // Secondary cess has its own account id, and a zero or negative id falls
                        // back to the row's contra account.
                        if (objBody.SHEdCess != 0)
                        {
                            long accountId = 0;
                            if (objBody.SHEdCessAccountId > 0)
                            {
                                accountId = objBody.SHEdCessAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal shEdCess = objBody.SHEdCess * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objBody.SHEdCess, 0, objBody.LineInfo, 0, shEdCess, 0);
                        }
                        // Additional duty is posted by the same rule, under the same row number as
                        // the row's other lines.
                        if (objBody.AddlDuty != 0)
                        {
                            long accountId = 0;
                            if (objBody.AddlDutyAccountId > 0)
                            {
                                accountId = objBody.AddlDutyAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal addlDuty = objBody.AddlDuty * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objBody.AddlDuty, 0, objBody.LineInfo, 0, addlDuty, 0);
                        }
                        // Only one tax line is posted per row. VAT is tested first, so a row
                        // carrying VAT 5 and CST 3 posts 5 to the VAT account and no CST line. CST
                        // posts only when VAT is zero.
                        if (objBody.VAT != 0 || objBody.CST != 0)
                        {
                            decimal taxAmount = 0; decimal taxAmountInCC = 0;
                            long accountId = 0;
                            if (objBody.VAT != 0)
                            {
                                if (objBody.VATAccountId > 0)
                                {
                                    accountId = objBody.VATAccountId;
                                }
                                else
                                {
                                    accountId = objBody.ContraAccount.Id;
                                }
                                taxAmount = objBody.VAT;
                                taxAmountInCC = objBody.VAT * _headerData.ExchangeRate;
                            }
                            else
                            {
                                if (objBody.CSTAccountId > 0)
                                {
                                    accountId = objBody.CSTAccountId;
                                }
                                else
                                {
                                    accountId = objBody.ContraAccount.Id;
                                }
                                taxAmount = objBody.CST;
                                taxAmountInCC = objBody.CST * _headerData.ExchangeRate;
                            }
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            // The tax line shares the row's number and line info, so all postings
                            // for one row can be grouped by snoCtr.
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, taxAmount, 0, objBody.LineInfo, 0, taxAmountInCC, 0);
                        }
                    }
                }
                // Round-off is posted once per document, after the row loop, from the footer
                // value, even if no body row posted.
                if (_footerData.Roundoff != 0)
                {
                    decimal roundoffDebitAmount = 0; decimal roundoffDebitAmountInCC = 0;
                    decimal roundoffCreditAmount = 0; decimal roundoffCreditAmountInCC = 0;
                    // The sign picks the slot, and the amount is stored as a positive number.
                    // Roundoff -0.40 becomes a debit of 0.40, and +0.40 becomes a credit of 0.40.
                    // Exactly one of the two pairs is non-zero when the helper is called.
                    if (_footerData.Roundoff < 0)
                    {
                        roundoffDebitAmount = Math.Abs(_footerData.Roundoff);
                        roundoffDebitAmountInCC = Math.Abs(roundoffDebitAmount * _headerData.ExchangeRate);
                    }
                    else
                    {
                        roundoffCreditAmount = _footerData.Roundoff;
                        roundoffCreditAmountInCC = Math.Abs(roundoffCreditAmount * _headerData.ExchangeRate);
                    }
                    long accountId = 0;
                    // General settings choose the account. When DoNotPostToSaleAccount is 1, the
                    // separate sales round-off account is used; any other value sends the
                    // round-off to the header contra account.
                    GeneralSettingsRoundoffSettingsData objGenData = LoginUserSession._getGeneralSettingsData;
                    if (objGenData.DoNotPostToSaleAccount == 1)
                    {
                        accountId = objGenData.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        accountId = _headerData.ContraAccount.Id;
                    }
                    VoucherDataHelper objVData = new VoucherDataHelper();
                    // Round-off is posted with row number 0 and empty line info, which sets it
                    // apart from body rows numbered from 1. The credit amount goes in the first
                    // slot and the debit amount in the second.
                    objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, roundoffCreditAmount, roundoffDebitAmount, string.Empty, 0, roundoffCreditAmountInCC, roundoffDebitAmountInCC);
                }
                // Charge entries are read only when the footer shows a non-zero charge or
                // deduction total. Otherwise _taxableChargesDataSource is ignored, even if it has
                // entries.
                if (_footerData.Charges != decimal.Zero || _footerData.Deductions != decimal.Zero)
                {
                    // Numbering restarts at 1 for charges, so a charge line and a body row can
                    // share a number. They are told apart by the type argument, 1 here and 0 for
                    // rows.
                    int snoCtr1 = 0;
                    foreach (TaxableChargesData objChargesDeductions in _taxableChargesDataSource)
                    {
                        snoCtr1 += 1;
                        // snoCtr1 is raised before the test, so entries 1 to Count - 1 pass and
                        // the last entry is skipped. With three entries, two are posted, numbered
                        // 1 and 2.
                        if (snoCtr1 < _taxableChargesDataSource.Count)
                        {
                            // Taxes on a charge entry follow the body-row pattern, with the
                            // entry's own Account as fallback. Amounts go in the first slot and
                            // are converted by the header exchange rate.
                            if (objChargesDeductions.ST != 0)
                            {
                                long accountId = 0;
                                if (objChargesDeductions.STAccountId > 0)
                                {
                                    accountId = objChargesDeductions.STAccountId;
                                }
                                else
                                {
                                    accountId = objChargesDeductions.Account.Id;
                                }
                                decimal st = objChargesDeductions.ST * _headerData.ExchangeRate;
                                VoucherDataHelper objVData = new VoucherDataHelper();
                                objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objChargesDeductions.ST, 0, objChargesDeductions.LineInfo, 1, st, 0);
                            }
                            if (objChargesDeductions.EdCess != 0)
                            {
                                long accountId = 0;
                                if (objChargesDeductions.EdCessAccountId > 0)
                                {
                                    accountId = objChargesDeductions.EdCessAccountId;
                                }
                                else
                                {
                                    accountId = objChargesDeductions.Account.Id;
                                }
                                decimal edCess = objChargesDeductions.EdCess * _headerData.ExchangeRate;
                                VoucherDataHelper objVData = new VoucherDataHelper();
                                objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objChargesDeductions.EdCess, 0, objChargesDeductions.LineInfo, 1, edCess, 0);
                            }
                            if (objChargesDeductions.SHEdCess != 0)
                            {
                                long accountId = 0;
                                if (objChargesDeductions.SHEdCessAccountId > 0)
                                {
                                    accountId = objChargesDeductions.SHEdCessAccountId;
                                }
                                else
                                {
                                    accountId = objChargesDeductions.Account.Id;
                                }
                                decimal SHEdCess = objChargesDeductions.SHEdCess * _headerData.ExchangeRate;
                                VoucherDataHelper objVData = new VoucherDataHelper();
                                objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objChargesDeductions.SHEdCess, 0, objChargesDeductions.LineInfo, 1, SHEdCess, 0);
                            }
                            if (objChargesDeductions.VAT != 0)
                            {
                                long accountId = 0;
                                if (objChargesDeductions.VATAccountId > 0)
                                {
                                    accountId = objChargesDeductions.VATAccountId;
                                }
                                else
                                {
                                    accountId = objChargesDeductions.Account.Id;
                                }
                                decimal vat = objChargesDeductions.VAT * _headerData.ExchangeRate;
                                VoucherDataHelper objVData = new VoucherDataHelper();
                                objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, objChargesDeductions.VAT, 0, objChargesDeductions.LineInfo, 1, vat, 0);
                            }
                            // The charge entry's own line is written for each processed entry,
                            // even when its Charges and Deductions are both zero. Charges go in
                            // the first slot and deductions in the second, with the entry's stored
                            // InCC figures rather than a rate conversion.
                            VoucherDataHelper objVData1 = new VoucherDataHelper();
                            objVData1.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, objChargesDeductions.Account.Id, objChargesDeductions.Charges, objChargesDeductions.Deductions, objChargesDeductions.LineInfo, 1, objChargesDeductions.ChargesInCC, objChargesDeductions.DeductionsInCC);
                        }
                    }
                }
                // Payments use the same footer gate and last-entry skip as charges, with type 2.
                // The amount goes in the second slot with the entry's own AmountInCC.
                if (_footerData.Payments != decimal.Zero)
                {
                    int snoCtr1 = 0;
                    foreach (PaymentsData objPayment in _paymentsDataSource)
                    {
                        snoCtr1 += 1;
                        if (snoCtr1 < _paymentsDataSource.Count)
                        {
                            VoucherDataHelper objVData1 = new VoucherDataHelper();
                            objVData1.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, objPayment.Account.Id, decimal.Zero, objPayment.Amount, objPayment.LineInfo, 2, decimal.Zero, objPayment.AmountInCC);
                        }
                    }
                }
            }
            // Every posting above was handed this same element, so it holds all lines in the order
            // built: rows, round-off, charges, then payments.
            return ledgerData;
        }

        /// <summary>
        /// This method is used to generate ledger data XElement for rowwise accounting transactions
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForAT()
        {
            // This is built like the sales ledger, with the same gate, row skip and numbering, but
            // most amounts sit in the opposite slot from the sales method.
            XElement ledgerData = new XElement("Ledger");
            int snoCtr = 0;
            // The gate is the same as in the sales method: postings are built when EnableAT is
            // off, or when it is on and isAT is set.
            bool isValid = false;
            if (LoginUserOptions.EnableAT == false)
            {
                isValid = true;
            }
            else
            {
                if (isAT)
                {
                    isValid = true;
                }
            }
            if (isValid)
            {
                foreach (ProductionSalesBodyData objBody in _bodyDataSource)
                {
                    // As in the sales method, the final row is never posted, and snoCtr is the
                    // row's 1-based position among all rows, not its RNo.
                    if (snoCtr < _bodyDataSource.Count - 1)
                    {
                        snoCtr += 1; 
                        // The assessable value moves to the second amount slot, with AssValInCC in
                        // the last argument. This method has no bill discount line, so a footer
                        // BillDisc is not posted for returns.
                        if (objBody.AssVal != 0)
                        {
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, objBody.ContraAccount.Id, 0, objBody.AssVal, objBody.LineInfo, 0, 0, objBody.AssValInCC);
                        }
                        // Duties keep the sales method's account fallback, but the amount goes in
                        // the second slot and its exchange-rate conversion in the last argument.
                        if (objBody.CustomsDuty != 0)
                        {
                            long accountId = 0;
                            if (objBody.CustomsDutyAccountId > 0)
                            {
                                accountId = objBody.CustomsDutyAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal customsDutyInCC = objBody.CustomsDuty * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, objBody.CustomsDuty, objBody.LineInfo, 0, 0, customsDutyInCC);
                        }
                        // BED, both cesses and additional duty below repeat the customs duty
                        // pattern, each under the current row number.
                        if (objBody.BED != 0)
                        {
                            long accountId = 0;
                            if (objBody.BEDAccountId > 0)
                            {
                                accountId = objBody.BEDAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal bedInCC = objBody.BED * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, objBody.BED, objBody.LineInfo, 0, 0, bedInCC);
                        }
                        if (objBody.EdCess != 0)
                        {
                            long accountId = 0;
                            if (objBody.EdCessAccountId > 0)
                            {
                                accountId = objBody.EdCessAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal edCessInCC = objBody.EdCess * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, objBody.EdCess, objBody.LineInfo, 0, 0, edCessInCC);
                        }
                        if (objBody.SHEdCess != 0)
                        {
                            long accountId = 0;
                            if (objBody.SHEdCessAccountId > 0)
                            {
                                accountId = objBody.SHEdCessAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal SHEdCessInCC = objBody.SHEdCess * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, objBody.SHEdCess, objBody.LineInfo, 0, 0, SHEdCessInCC);
                        }
                        if (objBody.AddlDuty != 0)
                        {
                            long accountId = 0;
                            if (objBody.AddlDutyAccountId > 0)
                            {
                                accountId = objBody.AddlDutyAccountId;
                            }
                            else
                            {
                                accountId = objBody.ContraAccount.Id;
                            }
                            decimal addlDutyInCC = objBody.AddlDuty * _headerData.ExchangeRate;
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, objBody.AddlDuty, objBody.LineInfo, 0, 0, addlDutyInCC);
                        }
                        // VAT again takes precedence over CST, so at most one tax line per row is
                        // posted, in the second slot.
                        if (objBody.VAT != 0 || objBody.CST != 0)
                        {
                            decimal taxAmount = 0; decimal taxAmountInCC = 0;
                            long accountId = 0;
                            if (objBody.VAT != 0)
                            {
                                if (objBody.VATAccountId > 0)
                                {
                                    accountId = objBody.VATAccountId;
                                }
                                else
                                {
                                    accountId = objBody.ContraAccount.Id;
                                }
                                taxAmount = objBody.VAT;
                                taxAmountInCC = objBody.VAT * _headerData.ExchangeRate;
                            }
                            else
                            {
                                if (objBody.CSTAccountId > 0)
                                {
                                    accountId = objBody.CSTAccountId;
                                }
                                else
                                {
                                    accountId = objBody.ContraAccount.Id;
                                }
                                taxAmount = objBody.CST;
                                taxAmountInCC = objBody.CST * _headerData.ExchangeRate;
                            }
                            VoucherDataHelper objVData = new VoucherDataHelper();
                            objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, taxAmount, objBody.LineInfo, 0, 0, taxAmountInCC);
                        }
                    }
                }
                // Round-off sign handling is the same as for sales: a negative value fills the
                // debit pair and a positive one the credit pair, each stored positive.
                if (_footerData.Roundoff != 0)
                {
                    decimal roundoffDebitAmount = 0; decimal roundoffDebitAmountInCC = 0;
                    decimal roundoffCreditAmount = 0; decimal roundoffCreditAmountInCC = 0;
                    if (_footerData.Roundoff < 0)
                    {
                        roundoffDebitAmount = Math.Abs(_footerData.Roundoff);
                        roundoffDebitAmountInCC = Math.Abs(roundoffDebitAmount * _headerData.ExchangeRate);
                    }
                    else
                    {
                        roundoffCreditAmount = _footerData.Roundoff;
                        roundoffCreditAmountInCC = Math.Abs(roundoffCreditAmount * _headerData.ExchangeRate);
                    }
                    long accountId = 0;
                    GeneralSettingsRoundoffSettingsData objGenData = LoginUserSession._getGeneralSettingsData;
                    if (objGenData.DoNotPostToSaleAccount == 1)
                    {
                        accountId = objGenData.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        accountId = _headerData.ContraAccount.Id;
                    }
                    VoucherDataHelper objVData = new VoucherDataHelper();
                    // Unlike the sales method, the debit amount goes in the first slot and the
                    // credit amount in the second. The row number passed is 1 rather than 0.
                    objVData.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, roundoffDebitAmount, roundoffCreditAmount, string.Empty, 0, roundoffDebitAmountInCC, roundoffCreditAmountInCC);
                }
                // Returns read _chargesDeductionDataSource, not the taxable charges list, so no
                // tax lines are posted for charges. Each entry except the last gives one line with
                // deductions in the first slot and charges in the second.
                if (_footerData.Charges != decimal.Zero || _footerData.Deductions != decimal.Zero)
                {
                    int snoCtr1 = 0;
                    foreach (ChargesDeductionData obj in _chargesDeductionDataSource)
                    {
                        snoCtr1 += 1;
                        if (snoCtr1 < _chargesDeductionDataSource.Count)
                        {
                            VoucherDataHelper objVData1 = new VoucherDataHelper();
                            objVData1.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, obj.Account.Id, obj.Deductions, obj.Charges, obj.LineInfo, 1, obj.DeductionsInCC, obj.ChargesInCC);
                        }
                    }
                }
                // Payments use the same gate and last-entry skip as in the sales method, but the
                // amount and AmountInCC move to the first slot.
                if (_footerData.Payments != decimal.Zero)
                {
                    int snoCtr1 = 0;
                    foreach (PaymentsData objPayment in _paymentsDataSource)
                    {
                        snoCtr1 += 1;
                        if (snoCtr1 < _paymentsDataSource.Count)
                        {
                            VoucherDataHelper objVData1 = new VoucherDataHelper();
                            objVData1.AddLedgerDataXElement(ledgerData, _menuItemId, _transId, snoCtr1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, objPayment.Account.Id, objPayment.Amount, decimal.Zero, objPayment.LineInfo, 2, objPayment.AmountInCC, decimal.Zero);
                        }
                    }
                }
            }
            // An empty Ledger comes back when the gate is closed. Otherwise the lines are in the
            // order rows, round-off, charges, payments.
            return ledgerData;
        }
    }
}
