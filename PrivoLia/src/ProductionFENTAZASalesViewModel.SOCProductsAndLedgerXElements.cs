/*
 * Turns the view model's body rows, footer, charge and deduction entries and payments into XML
 * element trees for saving a voucher. It builds one per-size product list, one list of accepted
 * and rejected quantities, and three ledger-posting variants. The product and AT ledger methods
 * recompute gross, discount, assessable value, VAT and CST for each size with a positive quantity,
 * while the sale and sales-return ledger methods post the amounts already stored on each body row.
 * Every ledger row is added through VoucherDataHelper.AddLedgerDataXElement, which takes two
 * amount slots plus their company-currency counterparts, and the return variant swaps those slots.
 * Several methods write back into shared state: row numbers and tax account ids on body rows, and
 * the round-off account on the header.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Builds a Products element with one ProductsData child for each size row whose quantity
        /// is above zero, across all body rows. Along the way it stamps each body row's RefRowNo
        /// with its 1-based position. It also stamps each row's RNo with the product row number of
        /// that row's last sized child, so these values change on every call. Amounts are
        /// recomputed here from Qty, Rate, DiscRate, Disc and the tax rates rather than read from
        /// the row's stored totals.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSOC()
        {
            var _productDataXElement = new XElement("Products");

            // _pRNo numbers product rows continuously across body rows and is never reset per
            // item, while _no is the 1-based body row position. Example: body row 1 with two sized
            // rows and body row 2 with one sized row give RNo 1, 2 and 3.
            var _pRNo = 0; var _no = 0;

            foreach (var item in _bodyDataSource)
            {
                // _no is compared before it is incremented, so it runs from 0 to Count - 1 here
                // and the test holds for each body row, the last one included. The ledger methods
                // below instead leave out the last body row.
                if (_no < _bodyDataSource.Count)
                {
                    _no += 1;

                    // RefRowNo is written on the body row itself, so anything reading it after
                    // this call sees the position from this pass.
                    item.RefRowNo = _no;

                    foreach (var s in item.SizesDataSource)
                    {
                        // Sizes with zero or negative quantity produce no product row and take no
                        // RNo.
                        if (s.Qty > 0)
                        {
                            _pRNo += 1;

                            // Counts this body row's sizes with positive quantity, which is the
                            // divisor used to split a flat discount. Inside this branch the count
                            // is at least one, because the current size itself qualifies.
                            int _validateSizeCount = item.SizesDataSource.Where(x => x.Qty > 0).Count();

                            // Overwritten for each sized row, so after the loop RNo holds the
                            // product row number of the body row's last positive-quantity size.
                            item.RNo = _pRNo;

                            var xGross = s.Qty * item.Rate;

                            var xDiscount = 0.0M;

                            // A percentage discount takes precedence and is applied to this size's
                            // gross. Only when DiscRate is zero or below is the flat Disc amount
                            // shared equally among the sized rows. Example: Disc 30 over three
                            // sized rows gives 10 per row, whatever their quantities.
                            if (item.DiscRate > 0)
                                xDiscount = (xGross * item.DiscRate) / 100;
                            else
                            {
                                if (_validateSizeCount > 0) xDiscount = item.Disc / _validateSizeCount;
                            }

                            var xGrossMinusDiscount = xGross - xDiscount;

                            var xAssVal = 0.0M;

                            // For exclusive pricing the assessable value is gross minus discount.
                            // For inclusive pricing, VAT and CST are backed out of that figure.
                            // Example: 112 with VATRate 12 and CSTRate 0 gives 112 × 100 / 112 =
                            // 100. AssVal itself is not rounded.
                            if (_headerData.Inclusive == false)
                                xAssVal = xGrossMinusDiscount;
                            else
                            {
                                xAssVal = ((xGross - xDiscount) * 100) / (100 + item.VATRate + item.CSTRate);
                            }

                            // Each tax is rounded to two decimals. Math.Round on a decimal rounds
                            // midpoints to even, so 0.125 becomes 0.12.
                            var xVAT = Math.Round((xAssVal * item.VATRate) / 100, 2);
                            var xCST = Math.Round((xAssVal * item.CSTRate) / 100, 2);

                            // Net adds the unrounded assessable value to the rounded taxes and
                            // rounds the sum again. Example: AssVal 100.004, VAT 12.00 and CST 0
                            // give 112.00.
                            var xNet = Math.Round((xAssVal + xVAT + xCST), 2);

                            // Most attributes are fixed zeros or empty strings; the rest come from
                            // the body row, the size, the header and the figures above. BeatId
                            // carries the body row position _no, and RouteId carries the row's
                            // SizeSet id. DueDate and Date1 to Date3 are the current local date
                            // formatted as yyyy-MM-dd, not the header date.
                            var _productDataXElementRow = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", _pRNo),
                                new XAttribute("PendingId", s.PendingId),
                                new XAttribute("ProductId", item.Product.Id),
                                new XAttribute("ContraAccountId", item.ContraAccount.Id),
                                new XAttribute("UnitId", item.Unit.Id),
                                new XAttribute("Qty", s.Qty),
                                new XAttribute("CF", item.CF),
                                new XAttribute("FreeUnitId", 0),
                                new XAttribute("FreeCF", 0),
                                new XAttribute("FreeQty", 0),
                                new XAttribute("MRP", 0),
                                new XAttribute("MRPAmount", 0),
                                new XAttribute("Rate", item.Rate),
                                new XAttribute("Gross", xGross),
                                new XAttribute("DiscRate", item.DiscRate),
                                new XAttribute("Disc", xDiscount),
                                new XAttribute("AddlDiscRate", 0),
                                new XAttribute("AddlDisc", 0),
                                new XAttribute("GrossMinusDisc", xGrossMinusDiscount),
                                new XAttribute("AssVal", xAssVal),
                                new XAttribute("ServiceTaxRate", 0),
                                new XAttribute("ServiceTax", 0),
                                new XAttribute("BEDRate", 0d),
                                new XAttribute("BED", 0d),
                                new XAttribute("EdCessRate", 0),
                                new XAttribute("EdCess", 0),
                                new XAttribute("SHEdCessRate", 0),
                                new XAttribute("SHEdCess", 0),
                                new XAttribute("CSTRate", item.CSTRate),
                                new XAttribute("CST", xCST),
                                new XAttribute("VATRate", item.VATRate),
                                new XAttribute("VAT", xVAT),
                                new XAttribute("Net", xNet),
                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", _headerData.Agent.Id),
                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                new XAttribute("ExecutiveId", item.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", _headerData.Division.Id),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", _no),
                                new XAttribute("RouteId", item.SizeSet.Id),
                                new XAttribute("LineInfo", item.LineInfo),
                                new XAttribute("SizeId", s.Size.Id),
                                new XAttribute("ColorId", item.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", item.Narration1),
                                new XAttribute("Narration2", string.Empty),
                                new XAttribute("Narration3", string.Empty),
                                new XAttribute("Narration4", string.Empty),
                                new XAttribute("Narration5", string.Empty),
                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", decimal.Zero), new XAttribute("CustomsDuty", decimal.Zero),
                                new XAttribute("AddlDutyRate", decimal.Zero), new XAttribute("AddlDuty", decimal.Zero),
                                new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0),
                                new XAttribute("StyleId", 0), new XAttribute("VariantId", 0),
                                new XAttribute("MarginRate", decimal.Zero), new XAttribute("SDiscRate", decimal.Zero),
                                new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0)
                                );

                            _productDataXElement.Add(_productDataXElementRow);
                        }
                    }
                }
            }

            // When no size has a positive quantity, an empty Products element is returned.
            return _productDataXElement;
        }

        /// <summary>
        /// Builds an AcceptedRejectedInfo element with one row per body row, carrying the accepted
        /// and rejected quantities and the header's storage and rejected bin ids. RNo here is the
        /// body row position, not the per-size number used for product rows.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElement()
        {
            var _rowNo = 0;
            var _acceptedRejectedInfoDataXElement = new XElement("AcceptedRejectedInfo");

            foreach (var item in _bodyDataSource)
            {
                _rowNo += 1;
                // _rowNo is incremented before the test, so the last body row fails it and is left
                // out. With three rows, only RNo 1 and 2 are written, and with one row the element
                // stays empty.
                if (_rowNo < _bodyDataSource.Count)
                {
                    var _acceptedRejectedInfoDataXElementRow = new XElement("AcceptedRejectedInfoData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", _rowNo),
                        new XAttribute("AcceptedBinId", _headerData.StorageBin.Id),
                        new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                        new XAttribute("AcceptedQty", item.AcceptedQty),
                        new XAttribute("RejectedQty", item.RejectedQty)
                        );

                    _acceptedRejectedInfoDataXElement.Add(_acceptedRejectedInfoDataXElementRow);
                }
            }

            return _acceptedRejectedInfoDataXElement;
        }

        /// <summary>
        /// Builds the Ledger element for a sale from the amounts already stored on each body row
        /// and in the footer, followed by round-off, charges and deductions, and payments. Amounts
        /// go in the helper's first slot and their company-currency values in the first CC slot.
        /// The exceptions are bill discount, negative round-off, deductions and payments, which use
        /// the second slots. Within one body row the order is assessable value, bill discount, ST,
        /// EdCess, SHEdCess, then VAT or CST.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            var _ledgerDataXElement = new XElement("Ledger");
            var _ldr = 0;

            foreach (var item in _bodyDataSource)
            {
                // _ldr is tested before it is incremented and against Count - 1, so the last body
                // row is skipped. It also serves as the ledger row number, running from 1 to Count
                // - 1.
                if (_ldr < _bodyDataSource.Count - 1)
                {
                    _ldr += 1;

                    // A row with zero assessable value posts no value line, but its tax lines
                    // below are still checked.
                    if (item.AssVal != 0.00M)
                    {
                        var _helper = new VoucherDataHelper();

                        // The company-currency value comes from the row's AssValInCC rather than
                        // from multiplying by the exchange rate, as the tax lines do.
                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.ContraAccount.Id, item.AssVal, 0.00M, item.LineInfo, 0, item.AssValInCC, 0.00M);
                    }

                    // The footer bill discount is checked inside the row loop, but it posts only
                    // once, with the first posted row, against that row's contra account.
                    if (_footerData.BillDisc != 0.00M && _ldr == 1)
                    {
                        var _amtCC = _footerData.BillDisc * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.ContraAccount.Id, 0.00M, _footerData.BillDisc, item.LineInfo, 0, 0.00M, _amtCC);
                    }

                    // When no ST account is set, the contra account id is used and also written
                    // back into item.STAccountId, so later calls find it set. EdCess and SHEdCess
                    // below follow the same pattern with their own account ids.
                    if (item.ST != 0.00M)
                    {
                        long _stAccountId = 0;
                        if (item.STAccountId > 0)
                            _stAccountId = item.STAccountId;
                        else
                            _stAccountId = item.STAccountId = item.ContraAccount.Id;

                        var _amtCC = item.ST * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, item.ST, 0.00M, item.LineInfo, 0, _amtCC, 0.00M);
                    }

                    if (item.EdCess != 0.00M)
                    {
                        long _edCessAccountId = 0;
                        if (item.EdCessAccountId > 0)
                            _edCessAccountId = item.EdCessAccountId;
                        else
                            _edCessAccountId = item.EdCessAccountId = item.ContraAccount.Id;

                        var _amtCC = item.EdCess * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _edCessAccountId, item.EdCess, 0.00M, item.LineInfo, 0, _amtCC, 0.00M);
                    }

                    if (item.SHEdCess != 0.00M)
                    {
                        long _sHedCessAccountId = 0;
                        if (item.SHEdCessAccountId > 0)
                            _sHedCessAccountId = item.SHEdCessAccountId;
                        else
                            _sHedCessAccountId = item.SHEdCessAccountId = item.ContraAccount.Id;

                        var _amtCC = item.SHEdCess * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _sHedCessAccountId, item.SHEdCess, 0.00M, item.LineInfo, 0, _amtCC, 0.00M);
                    }

                    // Only one of VAT and CST is posted per row. When VAT is non-zero it is posted
                    // and CST is not, even if CST is also non-zero. Unlike the ST and cess lines,
                    // the fallback to the contra account is not written back to the row.
                    if (item.VAT != 0.00M || item.CST != 0.00M)
                    {
                        decimal _gstTax = 0.00M;
                        decimal _gstTaxInCC = 0.00M;
                        long _gstAccountId = 0;
                        if (item.VAT != 0.00M)
                        {
                            if (item.VATAccountId > 0)
                                _gstAccountId = item.VATAccountId;
                            else
                                _gstAccountId = item.ContraAccount.Id;

                            _gstTax = item.VAT;
                            _gstTaxInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                                _gstAccountId = item.CSTAccountId;
                            else
                                _gstAccountId = item.ContraAccount.Id;

                            _gstTax = item.CST;
                            _gstTaxInCC = item.CST * _headerData.ExchangeRate;
                        }

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _gstAccountId, _gstTax, 0.00M,
                            item.LineInfo, 0, _gstTaxInCC, 0.00M);
                    }
                }
            }

            // Round-off posts once, with row number 0 and no line info. A negative value goes as
            // its absolute amount into the second slot, and a positive one into the first.
            // Example: -0.40 at exchange rate 80 gives 0.40 and 32.00 in the second slots.
            if (_footerData.Roundoff != 0.00M)
            {
                decimal _nMinus = 0.00M;
                decimal _nMinusCC = 0.00M;
                decimal _nPlus = 0.00M;
                decimal _nPlusCC = 0.00M;
                if (_footerData.Roundoff < 0.00M)
                {
                    _nMinus = Math.Abs(_footerData.Roundoff);
                    _nMinusCC = Math.Abs(_nMinus * _headerData.ExchangeRate);
                }
                else
                {
                    _nPlus = _footerData.Roundoff;
                    _nPlusCC = Math.Abs(_nPlus * _headerData.ExchangeRate);
                }

                var _helper = new VoucherDataHelper();

                _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, _nPlus, _nMinus, string.Empty, 0, _nPlusCC, _nMinusCC);
            }

            // Each charge or deduction entry posts both its Charges and Deductions figures in one
            // row with type 1. The loop only runs when the footer totals are non-zero.
            // Incrementing _rNo before the compare leaves out the last entry of the list.
            if (_footerData.Charges != 0.00M || _footerData.Deductions != 0.00M)
            {
                var _rNo = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    _rNo += 1;

                    if (_rNo < _chargesDeductionDataSource.Count)
                    {
                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, item.Charges, item.Deductions, item.LineInfo, 1, item.ChargesInCC, item.DeductionsInCC);
                    }
                }
            }

            // Payments post with type 2, the amount in the second slot and zero in the first. As
            // with charges, the last entry of the list is left out.
            if (_footerData.Payments != 0.00M)
            {
                var _rNo = 0;

                foreach (var item in _paymentsDataSource)
                {
                    _rNo += 1;

                    if (_rNo < _paymentsDataSource.Count)
                    {
                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, 0, item.Amount, item.LineInfo, 2, 0, item.AmountInCC);
                    }
                }
            }

            // With at most one body row and zero footer totals, the element comes back empty.
            return _ledgerDataXElement;
        }

        /// <summary>
        /// Mirrors GetLedgerDataXElementRowWise for returns: each amount the sale posts in the
        /// first slot goes in the second here, and the other way round. This applies to body
        /// values, taxes, round-off, charges and deductions, and payments. No bill discount line is
        /// posted. The same skipping of the last body row, charge entry and payment entry applies,
        /// as does the write-back of ST and cess account ids.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturns()
        {
            var _ledgerDataXElement = new XElement("Ledger");

            var _ldr = 0;

            foreach (var item in _bodyDataSource)
            {
                if (_ldr < _bodyDataSource.Count - 1)
                {
                    _ldr += 1;

                    if (item.AssVal != 0.00M)
                    {
                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.ContraAccount.Id, 0.00M, item.AssVal, item.LineInfo, 0, 0.00M, item.AssValInCC);
                    }

                    if (item.ST != 0.00M)
                    {
                        long _stAccountId = 0;
                        if (item.STAccountId > 0)
                            _stAccountId = item.STAccountId;
                        else
                            _stAccountId = item.STAccountId = item.ContraAccount.Id;

                        var _amtCC = item.ST * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, 0.00M, item.ST, item.LineInfo, 0, 0.00M, _amtCC);
                    }

                    if (item.EdCess != 0.00M)
                    {
                        long _edCessAccountId = 0;
                        if (item.EdCessAccountId > 0)
                            _edCessAccountId = item.EdCessAccountId;
                        else
                            _edCessAccountId = item.EdCessAccountId = item.ContraAccount.Id;

                        var _amtCC = item.EdCess * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _edCessAccountId, 0.00M, item.EdCess, item.LineInfo, 0, 0.00M, _amtCC);
                    }

                    if (item.SHEdCess != 0.00M)
                    {
                        long _sHedCessAccountId = 0;
                        if (item.SHEdCessAccountId > 0)
                            _sHedCessAccountId = item.SHEdCessAccountId;
                        else
                            _sHedCessAccountId = item.SHEdCessAccountId = item.ContraAccount.Id;

                        var _amtCC = item.SHEdCess * _headerData.ExchangeRate;

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _sHedCessAccountId, 0.00M, item.SHEdCess, item.LineInfo, 0, 0.00M, _amtCC);
                    }

                    // VAT still takes precedence over CST, and the chosen tax is now posted in the
                    // second slot.
                    if (item.VAT != 0.00M || item.CST != 0.00M)
                    {
                        decimal _gstTax = 0.00M;
                        decimal _gstTaxInCC = 0.00M;
                        long _gstAccountId = 0;
                        if (item.VAT != 0.00M)
                        {
                            if (item.VATAccountId > 0)
                                _gstAccountId = item.VATAccountId;
                            else
                                _gstAccountId = item.ContraAccount.Id;

                            _gstTax = item.VAT;
                            _gstTaxInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                                _gstAccountId = item.CSTAccountId;
                            else
                                _gstAccountId = item.ContraAccount.Id;

                            _gstTax = item.CST;
                            _gstTaxInCC = item.CST * _headerData.ExchangeRate;
                        }

                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldr,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _gstAccountId, 0.00M, _gstTax,
                            item.LineInfo, 0, 0.00M, _gstTaxInCC);
                    }
                }
            }

            if (_footerData.Roundoff != 0.00M)
            {
                decimal _nMinus = 0.00M;
                decimal _nMinusCC = 0.00M;
                decimal _nPlus = 0.00M;
                decimal _nPlusCC = 0.00M;
                if (_footerData.Roundoff < 0.00M)
                {
                    _nMinus = Math.Abs(_footerData.Roundoff);
                    _nMinusCC = Math.Abs(_nMinus * _headerData.ExchangeRate);
                }
                else
                {
                    _nPlus = _footerData.Roundoff;
                    _nPlusCC = Math.Abs(_nPlus * _headerData.ExchangeRate);
                }

                var _helper = new VoucherDataHelper();

                // Round-off here uses row number 1 instead of 0, and a negative value lands in the
                // first slot. Example: -0.40 posts 0.40 first, while +0.40 posts 0.40 second.
                _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, _nMinus, _nPlus, string.Empty, 0, _nMinusCC, _nPlusCC);
            }

            if (_footerData.Charges != 0.00M || _footerData.Deductions != 0.00M)
            {
                var _rNo = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    _rNo += 1;

                    if (_rNo < _chargesDeductionDataSource.Count)
                    {
                        var _helper = new VoucherDataHelper();

                        // Deductions now fill the first slot and Charges the second, with their CC
                        // values swapped the same way.
                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, item.Deductions, item.Charges, item.LineInfo,
                            1, item.DeductionsInCC, item.ChargesInCC);
                    }
                }
            }

            if (_footerData.Payments != 0.00M)
            {
                var _rNo = 0;

                foreach (var item in _paymentsDataSource)
                {
                    _rNo += 1;

                    if (_rNo < _paymentsDataSource.Count)
                    {
                        var _helper = new VoucherDataHelper();

                        // Payment amounts and their CC values fill the first slots here, still
                        // with type 2.
                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, item.Amount, 0.00M, item.LineInfo,
                            2, item.AmountInCC, 0.00M);
                    }
                }
            }

            return _ledgerDataXElement;
        }

        /// <summary>
        /// Builds a Ledger element like GetLedgerDataXElementRowWise, but recomputes each body line
        /// for every size with positive quantity instead of using stored row totals, so one body
        /// row can post several value and tax lines. Bill discount posts once after the rows,
        /// against the header contra account. Round-off rewrites _headerData.RoundoffAccount from
        /// the general settings before posting. Charge entries post their own VAT and CST lines as
        /// well as the charge itself.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            var _ledgerDataXElement = new XElement("Ledger");

            var _ldRNo = 0; var _ldr = 0;

            foreach (var item in _bodyDataSource)
            {
                // As in the sale method the last body row is skipped, but here _ldr is only the
                // guard. The ledger row number is _ldRNo, counted per sized row.
                if (_ldr < _bodyDataSource.Count - 1)
                {
                    _ldr += 1;

                    foreach (var s in item.SizesDataSource)
                    {
                        if (s.Qty > 0)
                        {
                            // _ldRNo runs continuously across body rows, so a size's VAT or CST
                            // line shares its row number with that size's value line.
                            _ldRNo += 1;

                            var xGross = s.Qty * item.Rate;

                            // Only the percentage discount is applied here; a flat Disc amount on
                            // the row is not used, unlike the product row builder. Example: Qty 2,
                            // Rate 50 and DiscRate 10 give gross 100, discount 10, and 90 before
                            // any inclusive-price adjustment.
                            var xDiscount = xGross * item.DiscRate / 100;

                            var xGrossMinusDiscount = xGross - xDiscount;

                            var xAssVal = 0.0M;

                            if (_headerData.Inclusive == false)
                                xAssVal = xGrossMinusDiscount;
                            else
                            {
                                xAssVal = ((xGross - xDiscount) * 100) / (100 + item.VATRate + item.CSTRate);
                            }

                            var xVAT = Math.Round((xAssVal * item.VATRate) / 100, 2);
                            var xCST = Math.Round((xAssVal * item.CSTRate) / 100, 2);

                            // The value posts unrounded, and its company-currency figure is AssVal
                            // times the header exchange rate.
                            if (xAssVal != 0.00M)
                            {
                                var _helper = new VoucherDataHelper();

                                _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldRNo, _headerData.DateAsyyyyMMdd,
                                    _headerData.Branch.Id, _headerData.Party.Id, item.ContraAccount.Id, xAssVal, 0.00M, item.LineInfo, 0, xAssVal * _headerData.ExchangeRate, 0.00M);
                            }

                            // VAT again takes precedence over CST. The account falls back to the
                            // row's contra account without writing it back.
                            if (xVAT != 0.00M || xCST != 0.00M)
                            {
                                decimal _gstTax = 0.00M;
                                decimal _gstTaxInCC = 0.00M;
                                long _gstAccountId = 0;
                                if (xVAT != 0.00M)
                                {
                                    if (item.VATAccountId > 0)
                                        _gstAccountId = item.VATAccountId;
                                    else
                                        _gstAccountId = item.ContraAccount.Id;

                                    _gstTax = xVAT;
                                    _gstTaxInCC = xVAT * _headerData.ExchangeRate;
                                }
                                else
                                {
                                    if (item.CSTAccountId > 0)
                                        _gstAccountId = item.CSTAccountId;
                                    else
                                        _gstAccountId = item.ContraAccount.Id;

                                    _gstTax = xCST;
                                    _gstTaxInCC = xCST * _headerData.ExchangeRate;
                                }

                                var _helper = new VoucherDataHelper();

                                _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _ldRNo,
                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _gstAccountId, _gstTax, 0.00M,
                                    item.LineInfo, 0, _gstTaxInCC, 0.00M);
                            }
                        }
                    }
                }
            }

            // Bill discount is posted once, with row number 0, in the second slot and against the
            // header contra account rather than a body row's account.
            if (_footerData.BillDisc != 0.00M)
            {
                var _amtCC = _footerData.BillDisc * _headerData.ExchangeRate;

                var _helper = new VoucherDataHelper();

                _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, 0.00M, _footerData.BillDisc, string.Empty, 0, 0.00M, _amtCC);
            }

            if (_footerData.Roundoff != 0.00M)
            {
                decimal _nMinus = 0.00M;
                decimal _nMinusCC = 0.00M;
                decimal _nPlus = 0.00M;
                decimal _nPlusCC = 0.00M;
                if (_footerData.Roundoff < 0.00M)
                {
                    _nMinus = Math.Abs(_footerData.Roundoff);
                    _nMinusCC = Math.Abs(_nMinus * _headerData.ExchangeRate);
                }
                else
                {
                    _nPlus = _footerData.Roundoff;
                    _nPlusCC = Math.Abs(_nPlus * _headerData.ExchangeRate);
                }

                // Reads the logged-in session's general settings and replaces the header round-off
                // account before posting. A setting of 1 selects the sales round-off account from
                // the settings, and any other value selects the header contra account. The change
                // stays on _headerData after the method returns.
                var _generalSettings = LoginUserSession._getGeneralSettingsData;

                if (_generalSettings.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = _generalSettings.SalesRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = _headerData.ContraAccount;
                }

                var _helper = new VoucherDataHelper();

                _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, _nPlus, _nMinus, string.Empty, 0, _nPlusCC, _nMinusCC);
            }

            if (_footerData.Charges != 0.00M || _footerData.Deductions != 0.00M)
            {
                var _rNo = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    _rNo += 1;

                    // Incrementing before the compare leaves out the last charge entry. One helper
                    // instance serves all of an entry's lines, up to three.
                    if (_rNo < _chargesDeductionDataSource.Count)
                    {
                        var _helper = new VoucherDataHelper();

                        // Charge VAT and CST post before the charge itself. Their company-currency
                        // amount is the tax amount times the header exchange rate.
                        if (item.VAT != 0.00M)
                        {
                            long _vatccountId = 0;
                            if (item.VATAccountId > 0)
                                _vatccountId = item.VATAccountId;
                            else
                                _vatccountId = item.Account.Id;

                            _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _vatccountId, item.VAT, 0.00M, item.LineInfo, 1, item.VAT * _headerData.ExchangeRate, 0.00M);
                        }
                        // Unlike body rows, a charge posts both its VAT and its CST when both are
                        // non-zero, each falling back to the charge's own account.
                        if (item.CST != 0.00M)
                        {
                            long _cstaccountId = 0;
                            if (item.CSTAccountId > 0)
                                _cstaccountId = item.CSTAccountId;
                            else
                                _cstaccountId = item.Account.Id;

                            _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, _cstaccountId, item.CST, 0.00M, item.LineInfo, 1, item.CST * _headerData.ExchangeRate, 0.00M);
                        }

                        // The charge or deduction line itself comes after its tax lines and uses
                        // the entry's stored CC values.
                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, item.Charges, item.Deductions, item.LineInfo,
                            1, item.ChargesInCC, item.DeductionsInCC);
                    }
                }
            }

            if (_footerData.Payments != 0.00M)
            {
                var _rNo = 0;

                foreach (var item in _paymentsDataSource)
                {
                    _rNo += 1;

                    // Payments are handled as in the sale method: second slot, type 2, and the
                    // last entry left out.
                    if (_rNo < _paymentsDataSource.Count)
                    {
                        var _helper = new VoucherDataHelper();

                        _helper.AddLedgerDataXElement(_ledgerDataXElement, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, 0.00M, item.Amount, item.LineInfo,
                            2, 0.00M, item.AmountInCC);
                    }
                }
            }

            return _ledgerDataXElement;
        }
    }
}
