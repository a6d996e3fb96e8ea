/*
 * Builds the XML fragments that a sales entry screen hands on for posting: ledger lines for sales
 * returns in two variants, per-row tax account lists, and stock ledger movement and attribute
 * records for outgoing, incoming, packs-wise, delivery and replacement cases. Every method reads
 * the same shared state: the grid rows in _bodyDataSource, _headerData, _footerData, the charges
 * and payments collections, _menuItemId and _transId. Each method starts a fresh root element,
 * appends one child per qualifying row or size entry, and returns it. The body loops are guarded
 * so that the grid's trailing row is normally left out. Each method counts its own serial numbers,
 * so a stock method and its matching attributes method give the same RNo to the same size entry.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model class for mapping Sales Invoice Entry Screen View Model Data manually/IPTM/IPTD/Sales From Existing
    /// </summary>
    public partial class ProductionFENTAZASalesViewModel
    {

        /// <summary>
        /// Get Ledger Data XElement Row Wise For Sales Returns
        /// </summary>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForAT()
        {
            // Each AddLedgerDataXElement call below appends its line to this root, and the same
            // element is returned at the end.
            XElement _ledgerDataXElement = new XElement("Ledger");

            // The serial runs across all rows and is not reset per row, so the sales line and tax
            // line of one size entry share a number, e.g. two rows with two positive sizes each
            // give serials 1 to 4.
            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)//In Loop
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                // _i counts the rows already handled. With Count 4, rows one to three pass and the
                // fourth fails on 3 < 3, so the trailing grid row is never posted. Count 0 or 1
                // posts nothing, and rows after the cut-off are still enumerated but do nothing.
                if (_i < _bodyDataSource.Count - 1)
                {
                    _i++;
                    //Get Ledger Data For Product Sales
                    foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                    {
                        // Size entries with zero or negative quantity produce no ledger lines and
                        // take no serial.
                        if (_sizeWiseProductItem.Qty > 0)
                        {
                            _childSNo++;

                            //Rows Calculations
                            decimal _grossAmountWithoutDisc = _sizeWiseProductItem.Qty * _item.Rate;
                            // Worked example: Qty 10 at Rate 50 gives a gross of 500, and a
                            // DiscRate of 10 gives a discount of 50, leaving an amount of 450.
                            decimal _discAmount = _grossAmountWithoutDisc * (_item.DiscRate) / 100;
                            decimal _amount = (_grossAmountWithoutDisc) - _discAmount;
                            decimal _netAmountWithoutGST = 0;
                            // When rates are exclusive, the discounted amount is the taxable base
                            // as it stands. When they are inclusive, the combined VAT and CST
                            // percentage is divided out, e.g. 450 × 100 / 105 = 428.5714… for VAT
                            // 5 and CST 0.
                            if (!_headerData.Inclusive)
                                _netAmountWithoutGST = (_amount);
                            else
                                _netAmountWithoutGST = ((_grossAmountWithoutDisc - _discAmount) * 100 / (100 + _item.VATRate + _item.CSTRate));
                            // Each tax is rounded to two places with Math.Round's default
                            // midpoint-to-even rule, while the base itself stays unrounded.
                            // Continuing the example, exclusive gives 450 × 0.05 = 22.50 and
                            // inclusive gives 428.5714 × 0.05 = 21.43.
                            decimal _vat = Math.Round((_netAmountWithoutGST * (_item.VATRate / 100)), 2);
                            decimal _cst = Math.Round((_netAmountWithoutGST * (_item.CSTRate / 100)), 2);
                            decimal _netAmount = Math.Round((_netAmountWithoutGST + _vat + _cst), 2);

                            //Sales Logic
                            if (_netAmountWithoutGST != 0)
                            {
                                // Posts the taxable base to the row's contra account. The amount
                                // goes in the slot that the footer calls below use for charges,
                                // with zero in the deduction slot and type 0. The last argument is
                                // the same unconverted amount, whereas the tax line multiplies by
                                // ExchangeRate.
                                new VoucherDataHelper().AddLedgerDataXElement
                                    (
                                    _ledgerDataXElement,
                                    this._menuItemId,
                                    this._transId,
                                    _childSNo,
                                    _headerData.DateAsyyyyMMdd,
                                    _headerData.Branch.Id,
                                    _headerData.Party.Id,
                                    _item.ContraAccount.Id,
                                    0,
                                    _netAmountWithoutGST,
                                    _item.LineInfo,
                                    0,
                                    0,
                                    _netAmountWithoutGST//SAME AS Input
                                    );
                            }

                            //VAT / CST Logic
                            if (_vat != 0 || _cst != 0)
                            {
                                // At most one tax line is written per size entry: the VAT figure
                                // when _vat is nonzero, otherwise the CST figure. When both are
                                // nonzero, only VAT is posted in this block.
                                decimal _amountTotal = 0;
                                decimal _ccAmountTotal = 0;
                                long _accountId = 0;

                                if (_vat != 0)
                                {
                                    // An account id of zero or less falls back to the row's contra
                                    // account, so the tax is then posted to the same account as
                                    // the sales line.
                                    if (_item.VATAccountId > 0)
                                    {
                                        _accountId = _item.VATAccountId;
                                    }
                                    else
                                    {
                                        _accountId = _item.ContraAccount.Id;
                                    }
                                    _amountTotal = _vat;
                                    // The converted figure is the tax times the header exchange
                                    // rate, e.g. 22.50 × 1.5 = 33.75. With rate 1 both figures
                                    // match.
                                    _ccAmountTotal = _vat * _headerData.ExchangeRate;
                                }
                                else
                                {
                                    if (_item.CSTAccountId > 0)
                                    {
                                        _accountId = _item.CSTAccountId;
                                    }
                                    else
                                    {
                                        _accountId = _item.ContraAccount.Id;
                                    }
                                    _amountTotal = _cst;
                                    _ccAmountTotal = _cst * _headerData.ExchangeRate;
                                }

                                //TO POST VAT/CST Logic
                                new VoucherDataHelper().AddLedgerDataXElement
                               (
                               _ledgerDataXElement,
                               this._menuItemId,
                               this._transId,
                               _childSNo,
                               _headerData.DateAsyyyyMMdd,
                               _headerData.Branch.Id,
                               _headerData.Party.Id,
                               _accountId,
                               0,
                               _amountTotal,
                               _item.LineInfo,
                               0,
                               0,
                               _ccAmountTotal
                               );
                            }
                        }
                    }
                }
            }

            //Get Ledger Data For Footer - Deductions (PURCHASE - CR, SALES - DR)
            if (_footerData.Roundoff != 0)
            {
                // Round-off is posted once per document and only when the footer carries a nonzero
                // value. Of the two amount slots, only one ends up nonzero.
                decimal _deducAmount = 0;
                decimal _chargesAmount = 0;
                decimal _ccDeducAmount = 0;
                decimal _ccChargesAmount = 0;

                // The sign picks the slot. For example, Roundoff −0.40 at rate 1 gives deduction
                // 0.40 and converted deduction 0.40, while +0.30 gives charges 0.30 and leaves the
                // deductions at zero.
                if (_footerData.Roundoff < 0)
                {
                    _deducAmount = Math.Abs(_footerData.Roundoff);
                    // Math.Abs keeps the converted figure non-negative whatever the sign of the
                    // product.
                    _ccDeducAmount = Math.Abs(_deducAmount * this._headerData.ExchangeRate);
                }
                else
                {
                    _chargesAmount = _footerData.Roundoff;
                    _ccChargesAmount = Math.Abs(_chargesAmount * this._headerData.ExchangeRate);
                }

                //Get Footer Deductions Account From General Settings
                GeneralSettingsRoundoffSettingsData _roundoffSettings = LoginUserSession._getGeneralSettingsData;
                long _roundoffAccountId = 0;
                // Only a setting value of exactly 1 sends round-off to the configured sales
                // round-off account. Any other value posts it to the header's contra account.
                if (_roundoffSettings.DoNotPostToSaleAccount == 1)
                {
                    _roundoffAccountId = _roundoffSettings.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    _roundoffAccountId = this._headerData.ContraAccount.Id;
                }

                // The round-off line uses fixed serial 1, an empty line info and type 0. It
                // therefore carries the same serial as the first product sales line.
                new VoucherDataHelper().AddLedgerDataXElement
                    (
                    _ledgerDataXElement,
                    this._menuItemId,
                    this._transId,
                    1,
                    _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id,
                    _headerData.Party.Id,
                    _roundoffAccountId,
                    _deducAmount,
                    _chargesAmount,
                    string.Empty,
                    0,
                    _ccDeducAmount,
                    _ccChargesAmount
                    );
            }

            //Get Ledger Data For Footer - Charges / Deductions
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                // _i1 is incremented before the test, so with three entries only the first two are
                // posted, with serials 1 and 2. The last entry is treated like the trailing grid
                // row.
                int _i1 = 0;
                foreach (ChargesDeductionData _item in this._chargesDeductionDataSource)
                {
                    _i1++;
                    if (_i1 < this._chargesDeductionDataSource.Count)
                    {
                        // Deduction and charge amounts, and their converted figures, are taken
                        // from each entry as stored rather than recalculated here. The type is the
                        // ChargesDeductions enum value cast to int.
                        new VoucherDataHelper().AddLedgerDataXElement
                        (
                        _ledgerDataXElement,
                        this._menuItemId,
                        this._transId,
                        _i1,
                        _headerData.DateAsyyyyMMdd,
                        _headerData.Branch.Id,
                        _headerData.Party.Id,
                        _item.Account.Id,
                        _item.Deductions,
                        _item.Charges,
                        _item.LineInfo,
                        (Int32)LandevelEnums.ChargesDeductionsType.ChargesDeductions,
                        _item.DeductionsInCC,
                        _item.ChargesInCC
                        );
                    }
                }
            }

            //Get Ledger Data For Payments For Credit Invoice
            if (_footerData.Payments != 0)
            {
                // Payments follow the same counting as the charges loop: the last entry of the
                // collection is never posted, and the serial is the 1-based position.
                int _i1 = 0;
                foreach (PaymentsData _item in this._paymentsDataSource)
                {
                    _i1++;
                    if (_i1 < this._paymentsDataSource.Count)
                    {
                        // The payment amount goes in the deduction slot with zero charges and type
                        // Cash, and its converted figure comes from the entry's AmountInCC.
                        new VoucherDataHelper().AddLedgerDataXElement
                        (
                        _ledgerDataXElement,
                        this._menuItemId,
                        this._transId,
                        _i1,
                        _headerData.DateAsyyyyMMdd,
                        _headerData.Branch.Id,
                        _headerData.Party.Id,
                        _item.Account.Id,
                        _item.Amount,
                        0,
                        _item.LineInfo,
                        (Int32)LandevelEnums.ChargesDeductionsType.Cash,
                        _item.AmountInCC,
                        0
                        );
                    }
                }
            }

            // With no qualifying size entries and a zero round-off, charges, deductions and
            // payments, this returns an empty "Ledger" element.
            return _ledgerDataXElement;
        }

        /// <summary>
        /// Get Ledger Data XElement Row Wise For Sales Returns Against Invoice
        /// </summary>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsAgainstInvoiceForAT()
        {
            // Follows the sales-returns ledger method above step for step, except that the tax
            // branch is chosen from the row's VAT property and the round-off account is stored in
            // the header before posting.
            XElement _ledgerDataXElement = new XElement("Ledger");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)//In Loop
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                // Same guard as in the method above: _i reaches Count − 1 after all but the final
                // grid row, so that row is never posted.
                if (_i < _bodyDataSource.Count - 1)
                {
                    _i++;
                    //Get Ledger Data For Product Sales
                    foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                    {
                        // Only size entries with a positive quantity get a serial and ledger
                        // lines.
                        if (_sizeWiseProductItem.Qty > 0)
                        {
                            _childSNo++;

                            //Rows Calculations
                            decimal _grossAmountWithoutDisc = _sizeWiseProductItem.Qty * _item.Rate;
                            decimal _discAmount = _grossAmountWithoutDisc * (_item.DiscRate) / 100;
                            decimal _amount = (_grossAmountWithoutDisc) - _discAmount;
                            decimal _netAmountWithoutGST = 0;
                            // Inclusive pricing divides the combined VAT and CST percentage out of
                            // the discounted amount, e.g. 450 → 428.5714 at 5 %. Exclusive pricing
                            // uses 450 as the base directly.
                            if (!_headerData.Inclusive)
                                _netAmountWithoutGST = (_amount);
                            else
                                _netAmountWithoutGST = ((_grossAmountWithoutDisc - _discAmount) * 100 / (100 + _item.VATRate + _item.CSTRate));
                            decimal _vat = Math.Round((_netAmountWithoutGST * (_item.VATRate / 100)), 2);
                            decimal _cst = Math.Round((_netAmountWithoutGST * (_item.CSTRate / 100)), 2);
                            decimal _netAmount = Math.Round((_netAmountWithoutGST + _vat + _cst), 2);

                            //Sales Logic
                            if (_netAmountWithoutGST != 0)
                            {
                                // Posts the unrounded base to the row's contra account in the
                                // charges slot, with the same unconverted figure in the last
                                // argument.
                                new VoucherDataHelper().AddLedgerDataXElement
                                    (
                                    _ledgerDataXElement,
                                    this._menuItemId,
                                    this._transId,
                                    _childSNo,
                                    _headerData.DateAsyyyyMMdd,
                                    _headerData.Branch.Id,
                                    _headerData.Party.Id,
                                    _item.ContraAccount.Id,
                                    0,
                                    _netAmountWithoutGST,
                                    _item.LineInfo,
                                    0,
                                    0,
                                    _netAmountWithoutGST//SAME AS Input
                                    );
                            }

                            //VAT / CST Logic
                            if (_vat != 0 || _cst != 0)
                            {
                                decimal _amountTotal = 0;
                                decimal _ccAmountTotal = 0;
                                long _accountId = 0;

                                // The branch is picked by the row's stored VAT property, not by
                                // the _vat computed above. When that property is zero, the CST
                                // account and _cst are used even if _vat is nonzero.
                                if (_item.VAT != 0)
                                {
                                    if (_item.VATAccountId > 0)
                                    {
                                        _accountId = _item.VATAccountId;
                                    }
                                    else
                                    {
                                        _accountId = _item.ContraAccount.Id;
                                    }
                                    _amountTotal = _vat;
                                    // The converted tax figure is the tax multiplied by the header
                                    // exchange rate.
                                    _ccAmountTotal = _vat * _headerData.ExchangeRate;
                                }
                                else
                                {
                                    if (_item.CSTAccountId > 0)
                                    {
                                        _accountId = _item.CSTAccountId;
                                    }
                                    else
                                    {
                                        _accountId = _item.ContraAccount.Id;
                                    }
                                    _amountTotal = _cst;
                                    _ccAmountTotal = _cst * _headerData.ExchangeRate;
                                }

                                //TO POST VAT/CST Logic
                                new VoucherDataHelper().AddLedgerDataXElement
                               (
                               _ledgerDataXElement,
                               this._menuItemId,
                               this._transId,
                               _childSNo,
                               _headerData.DateAsyyyyMMdd,
                               _headerData.Branch.Id,
                               _headerData.Party.Id,
                               _accountId,
                               0,
                               _amountTotal,
                               _item.LineInfo,
                               0,
                               0,
                               _ccAmountTotal
                               );
                            }
                        }
                    }
                }
            }

            //Get Ledger Data For Footer - Deductions (PURCHASE - CR, SALES - DR)
            if (_footerData.Roundoff != 0)
            {
                decimal _deducAmount = 0;
                decimal _chargesAmount = 0;
                decimal _ccDeducAmount = 0;
                decimal _ccChargesAmount = 0;

                // Negative round-off goes to the deduction slot as an absolute value, and positive
                // round-off to the charges slot. Each is converted with the exchange rate and kept
                // non-negative.
                if (_footerData.Roundoff < 0)
                {
                    _deducAmount = Math.Abs(_footerData.Roundoff);
                    _ccDeducAmount = Math.Abs(_deducAmount * this._headerData.ExchangeRate);
                }
                else
                {
                    _chargesAmount = _footerData.Roundoff;
                    _ccChargesAmount = Math.Abs(_chargesAmount * this._headerData.ExchangeRate);
                }

                //Get Footer Deductions Account From General Settings
                GeneralSettingsRoundoffSettingsData _roundoffSettings = LoginUserSession._getGeneralSettingsData;
                // This assignment changes _headerData.RoundoffAccount, and the change remains
                // visible to other code after the method returns. It happens only when Roundoff is
                // nonzero.
                if (_roundoffSettings.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = _roundoffSettings.SalesRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = _headerData.ContraAccount;
                }

                // Posts with serial 1, using the account just stored on the header.
                new VoucherDataHelper().AddLedgerDataXElement
                    (
                    _ledgerDataXElement,
                    this._menuItemId,
                    this._transId,
                    1,
                    _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.Id,
                    _headerData.Party.Id,
                    _headerData.RoundoffAccount.Id,
                    _deducAmount,
                    _chargesAmount,
                    string.Empty,
                    0,
                    _ccDeducAmount,
                    _ccChargesAmount
                    );
            }

            //Get Ledger Data For Footer - Charges / Deductions
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                // The charges loop skips the collection's last entry because _i1 is raised before
                // it is compared with Count.
                int _i1 = 0;
                foreach (ChargesDeductionData _item in this._chargesDeductionDataSource)
                {
                    _i1++;
                    if (_i1 < this._chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement
                        (
                        _ledgerDataXElement,
                        this._menuItemId,
                        this._transId,
                        _i1,
                        _headerData.DateAsyyyyMMdd,
                        _headerData.Branch.Id,
                        _headerData.Party.Id,
                        _item.Account.Id,
                        _item.Deductions,
                        _item.Charges,
                        _item.LineInfo,
                        (Int32)LandevelEnums.ChargesDeductionsType.ChargesDeductions,
                        _item.DeductionsInCC,
                        _item.ChargesInCC
                        );
                    }
                }
            }

            //Get Ledger Data For Payments For Credit Invoice
            if (_footerData.Payments != 0)
            {
                // The payments loop skips the last entry in the same way, and each posted payment
                // uses its 1-based position as its serial.
                int _i1 = 0;
                foreach (PaymentsData _item in this._paymentsDataSource)
                {
                    _i1++;
                    if (_i1 < this._paymentsDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement
                        (
                        _ledgerDataXElement,
                        this._menuItemId,
                        this._transId,
                        _i1,
                        _headerData.DateAsyyyyMMdd,
                        _headerData.Branch.Id,
                        _headerData.Party.Id,
                        _item.Account.Id,
                        _item.Amount,
                        0,
                        _item.LineInfo,
                        (Int32)LandevelEnums.ChargesDeductionsType.Cash,
                        _item.AmountInCC,
                        0
                        );
                    }
                }
            }

            // The caller receives the accumulated "Ledger" element, which may be empty.
            return _ledgerDataXElement;
        }

        /// <summary>
        /// Get Body Tax Accounts Data XElement
        /// </summary>
        /// <returns></returns>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            // Produces one record of tax account ids per grid row. It applies no quantity or size
            // filter, so rows with zero quantity are listed too.
            XElement _bodyTaxAccountsDataXElement = new XElement("BodyTaxAccounts");
            int _childSNo = 0;
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)//In Loop
            {
                _childSNo++;
                // The counter is raised before the test, so RNo is the 1-based row position, and
                // with Count 3 only rows 1 and 2 are listed. The final grid row is always left
                // out.
                if (_childSNo < this._bodyDataSource.Count)
                {
                    // The six tax account ids are copied from the row unchanged, alongside the
                    // menu id, transaction id and row number.
                    XElement _itemData = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", _childSNo),
                        new XAttribute("VATAccountId", _item.VATAccountId),
                        new XAttribute("CSTAccountId", _item.CSTAccountId),
                        new XAttribute("STAccountId", _item.STAccountId),
                        new XAttribute("BEDAccountId", _item.BEDAccountId),
                        new XAttribute("EdCessAccountId", _item.EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", _item.SHEdCessAccountId)
                        );
                    // Records are appended in grid order.
                    _bodyTaxAccountsDataXElement.Add(_itemData);
                }
            }
            return _bodyTaxAccountsDataXElement;//Return Element
        }

        /// <summary>
        /// Get Body Tax Accounts Data XElement For Sales Returns Against Invoice
        /// </summary>
        /// <returns></returns>
        public XElement GetBodyTaxAccountsDataXElementForSRAgainstInvoice()
        {
            // Same record shape as GetBodyTaxAccountsDataXElement, but only rows with positive Qty
            // are listed and numbered.
            XElement _bodyTaxAccountsDataXElement = new XElement("BodyTaxAccounts");

            int _childSNo = 0;
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)//In Loop
            {
                if (_item.Qty > 0)
                {
                    _childSNo++;
                    // The count of positive rows is compared with the total row count, so the last
                    // row is dropped only when every earlier row qualified. With Qty 5, 0, 3, 2 in
                    // four rows, RNo 1 to 3 are written and the fourth row is kept. With all four
                    // positive, the fourth gives 4 < 4 and is dropped.
                    if (_childSNo < this._bodyDataSource.Count)
                    {
                        XElement _itemData = new XElement("BodyTaxAccountsData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", _childSNo),
                            new XAttribute("VATAccountId", _item.VATAccountId),
                            new XAttribute("CSTAccountId", _item.CSTAccountId),
                            new XAttribute("STAccountId", _item.STAccountId),
                            new XAttribute("BEDAccountId", _item.BEDAccountId),
                            new XAttribute("EdCessAccountId", _item.EdCessAccountId),
                            new XAttribute("SHEdCessAccountId", _item.SHEdCessAccountId)
                            );
                        _bodyTaxAccountsDataXElement.Add(_itemData);
                    }
                }
            }
            // Returns an empty "BodyTaxAccounts" element when no row qualifies.
            return _bodyTaxAccountsDataXElement;//Return Element
        }

        /// <summary>
        /// Get Stock Ledger Data XElement Row Wise For Output
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            // Builds stock-out movements, one per positive size entry of each row before the
            // trailing grid row.
            XElement _stockLedgerDataXElement = new XElement("StockLedger");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                // _i advances for every row passed, so only the first Count − 1 rows are read.
                if (_i < _bodyDataSource.Count - 1)
                {
                    _i++;
                    foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                    {
                        if (_sizeWiseProductItem.Qty > 0)
                        {
                            // The serial is taken before the pending-type check, so UnPendingItem
                            // rows leave gaps, e.g. RNo 1 and 3 when the second entry belongs to
                            // such a row. This keeps RNo aligned with
                            // GetStockLedgerAttributesDataXElementRowWiseForOutput, which numbers
                            // the same entries without that check.
                            _childSNo++;
                            //Rows Calculations
                            decimal _grossAmountWithoutDisc = _sizeWiseProductItem.Qty * _item.Rate;
                            //STOCK LEDGER
                            if (!(_item.PendingTypeId == System.Convert.ToInt32(LandevelEnums.PendingType.UnPendingItem)))
                            {
                                // The first quantity and value pair is zero, and the second
                                // receives Qty × CF and Qty × Rate before discount. For example,
                                // Qty 4, CF 12 and Rate 50 give 48 units valued at 200. The size
                                // comes from the size entry, the colour from the row, and the bin
                                // from the header StorageBin.
                                XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                    _item.Product.Id, 0, 0, _sizeWiseProductItem.Qty * _item.CF, _grossAmountWithoutDisc,
                                    _sizeWiseProductItem.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                                // The element returned by the helper is appended as a child of the
                                // "StockLedger" root.
                                _stockLedgerDataXElement.Add(_stockXElement);
                            }
                        }
                    }
                }
            }
            return _stockLedgerDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger Attributes Data XElement Row Wise For Output
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerAttributesDataXElementRowWiseForOutput()
        {
            // Produces one attributes record for each stock line of
            // GetStockLedgerDataXElementRowWiseForOutput, walking rows and sizes the same way.
            XElement _stockLedgerAttributesDataXElement = new XElement("StockLedgerAttributes");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                if (_i < _bodyDataSource.Count - 1)
                {
                    // Only the first Count − 1 rows are read, as in the stock method.
                    _i++;
                    foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                    {
                        if (_sizeWiseProductItem.Qty > 0)
                        {
                            // Unlike the stock method, this one has no pending-type check, so
                            // UnPendingItem rows also get attribute records under the RNo values
                            // the stock method skips.
                            _childSNo++;
                            //Rows Calculations
                            decimal _grossAmountWithoutDisc = _sizeWiseProductItem.Qty * _item.Rate;
                            // Brand, category, type, subtype and style fields are fixed at zero or
                            // empty, and VariantId carries the header's storage bin id.
                            XElement _itemData = new XElement("StockLedgerAttributesData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", _childSNo),
                            new XAttribute("ProductId", _item.Product.Id),
                            new XAttribute("BrandId", 0),
                            new XAttribute("CategoryId", 0),
                            new XAttribute("SubCategoryId", 0),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("VariantId", _headerData.StorageBin.Id)
                            );
                            // Records are appended in the same order as the stock lines, so
                            // position and RNo both match.
                            _stockLedgerAttributesDataXElement.Add(_itemData);
                        }
                    }
                }
            }
            return _stockLedgerAttributesDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger XElement Row Wise For Packs Wise Order
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForOutputOnPacksWiseOrder()
        {
            // Builds stock-out movements from allocations rather than from raw size quantities,
            // with a separate path for packs-wise rows.
            XElement _stockLedgerDataXElement = new XElement("StockLedger");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                if (_i < _bodyDataSource.Count - 1)
                {
                    // _i advances only for rows with positive Qty, so the guard compares the count
                    // of positive rows with Count − 1. With Qty 0, 5, 2 in three rows, the zero
                    // row is passed over and both later rows are processed, including the last.
                    if (_item.Qty > 0)
                    {
                        _i++;
                        //PACKS WISE
                        if (_item.IsPacksWiseOrder == 1)
                        {
                            foreach (ProductionFENTAZAPacksWiseAllocationData _packswiseItem in _item.PacksWiseAllocationDataSource)
                            {
                                // Both the pack allocation and its size entry must have a positive
                                // AllocatedQty. The quantity posted is the size entry's allocated
                                // quantity.
                                if (_packswiseItem.AllocatedQty > 0)
                                {
                                    foreach (ProductsSizeWiseQtyData _packswiseitem in _packswiseItem.SizesDataSource)
                                    {
                                        if (_packswiseitem.AllocatedQty > 0)
                                        {
                                            _childSNo++;
                                            //Rows Calculations
                                            decimal _grossAmountWithoutDisc = _packswiseitem.AllocatedQty * _item.Rate;
                                            //STOCK LEDGER
                                            if (!(_item.PendingTypeId == System.Convert.ToInt32(LandevelEnums.PendingType.UnPendingItem)))
                                            {
                                                // Posts AllocatedQty × CF in the outgoing pair,
                                                // valued at AllocatedQty × Rate, using the size of
                                                // the entry inside the pack.
                                                XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                                    _item.Product.Id, 0, 0, _packswiseitem.AllocatedQty * _item.CF, _grossAmountWithoutDisc,
                                                    _packswiseitem.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                                                _stockLedgerDataXElement.Add(_stockXElement);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In this path the size entry must have positive Qty, and then each
                            // positive allocation under it becomes a separate stock line with its
                            // own serial.
                            foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                            {
                                if (_sizeWiseProductItem.Qty > 0)
                                {
                                    foreach (ProductionFENTAZAProductsBalancesData _allocationData in _sizeWiseProductItem.AllocationDataSource)
                                    {
                                        if (_allocationData.AllocatedQty > 0)
                                        {
                                            _childSNo++;
                                            //Rows Calculations
                                            decimal _grossAmountWithoutDisc = _allocationData.AllocatedQty * _item.Rate;
                                            //STOCK LEDGER
                                            if (!(_item.PendingTypeId == System.Convert.ToInt32(LandevelEnums.PendingType.UnPendingItem)))
                                            {
                                                // The quantity and value come from the allocation
                                                // record, while the size comes from the enclosing
                                                // size entry.
                                                XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                                    _item.Product.Id, 0, 0, _allocationData.AllocatedQty * _item.CF, _grossAmountWithoutDisc,
                                                    _sizeWiseProductItem.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                                                _stockLedgerDataXElement.Add(_stockXElement);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Returns "StockLedger", which is empty when no allocation qualifies.
            return _stockLedgerDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger Attributse XElement Row Wise For Packs Wise Order
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerAttributesDataXElementRowWiseForOutputOnPacksWiseOrder()
        {
            // Follows the same traversal, filters and numbering as
            // GetStockLedgerDataXElementRowWiseForOutputOnPacksWiseOrder, so RNo values line up.
            // The only difference is that the stock method does not write lines for UnPendingItem
            // rows.
            XElement _stockLedgerAttributesDataXElement = new XElement("StockLedgerAttributes");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                if (_i < _bodyDataSource.Count - 1)
                {
                    // As in the stock method, only rows with positive Qty advance _i.
                    if (_item.Qty > 0)
                    {
                        _i++;
                        //PACKS WISE
                        if (_item.IsPacksWiseOrder == 1)
                        {
                            foreach (ProductionFENTAZAPacksWiseAllocationData _packswiseItem in _item.PacksWiseAllocationDataSource)
                            {
                                if (_packswiseItem.AllocatedQty > 0)
                                {
                                    foreach (ProductsSizeWiseQtyData _packswiseitem in _packswiseItem.SizesDataSource)
                                    {
                                        if (_packswiseitem.AllocatedQty > 0)
                                        {
                                            _childSNo++;
                                            //Rows Calculations
                                            decimal _grossAmountWithoutDisc = _packswiseitem.AllocatedQty * _item.Rate;
                                            // TypeId takes PlanningPendingId from the size entry
                                            // within the pack, and SubTypeId takes
                                            // SalesOrderTransId from the pack allocation.
                                            XElement _itemData = new XElement("StockLedgerAttributesData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId),
                                            new XAttribute("RNo", _childSNo),
                                            new XAttribute("ProductId", _item.Product.Id),
                                            new XAttribute("BrandId", 0),
                                            new XAttribute("CategoryId", 0),
                                            new XAttribute("SubCategoryId", 0),
                                            new XAttribute("TypeId", _packswiseitem.PlanningPendingId),
                                            new XAttribute("SubTypeId", _packswiseItem.SalesOrderTransId),
                                            new XAttribute("StyleId", 0),
                                            new XAttribute("StyleNo", string.Empty),
                                            new XAttribute("VariantId", _headerData.StorageBin.Id)
                                            );
                                            _stockLedgerAttributesDataXElement.Add(_itemData);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                            {
                                if (_sizeWiseProductItem.Qty > 0)
                                {
                                    foreach (ProductionFENTAZAProductsBalancesData _allocationData in _sizeWiseProductItem.AllocationDataSource)
                                    {
                                        if (_allocationData.AllocatedQty > 0)
                                        {
                                            // The serial is raised for every positive allocation,
                                            // matching the stock method's count.
                                            _childSNo++;
                                            //Rows Calculations
                                            decimal _grossAmountWithoutDisc = _allocationData.Qty * _item.Rate;
                                            // In this path both TypeId and SubTypeId are read from
                                            // the allocation record itself.
                                            XElement _itemData = new XElement("StockLedgerAttributesData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId),
                                            new XAttribute("RNo", _childSNo),
                                            new XAttribute("ProductId", _item.Product.Id),
                                            new XAttribute("BrandId", 0),
                                            new XAttribute("CategoryId", 0),
                                            new XAttribute("SubCategoryId", 0),
                                            new XAttribute("TypeId", _allocationData.PlanningPendingId),
                                            new XAttribute("SubTypeId", _allocationData.SalesOrderTransId),
                                            new XAttribute("StyleId", 0),
                                            new XAttribute("StyleNo", string.Empty),
                                            new XAttribute("VariantId", _headerData.StorageBin.Id)
                                            );
                                            // Records are appended in traversal order.
                                            _stockLedgerAttributesDataXElement.Add(_itemData);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            return _stockLedgerAttributesDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger XElement Row Wise For Outour For Deliveries
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForDeliveries()
        {
            // Builds delivery stock lines per grid row, with no size or allocation breakdown.
            XElement _stockLedgerDataXElement = new XElement("StockLedger");

            int _childSNo = 0;
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                // _childSNo serves as both the guard and the serial, so RNo is the 1-based row
                // position and the final grid row is left out.
                if (_childSNo < _bodyDataSource.Count - 1)
                {
                    _childSNo++;
                    //STOCK LEDGER
                    if (!(_item.PendingTypeId == Convert.ToInt32(LandevelEnums.PendingType.UnPendingItem)))
                    {
                        // Posts AcceptedQty unscaled by CF, with value 0, in the outgoing pair to
                        // the header storage bin, using the row's own size and colour.
                        XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                            _item.Product.Id, 0, 0, _item.AcceptedQty, 0,
                            _item.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        _stockLedgerDataXElement.Add(_stockXElement);
                        // A positive RejectedQty adds a second line with the same serial, posted
                        // to the header's RejectedBin and valued at the row's Gross. The accepted
                        // line always comes first.
                        if (_item.RejectedQty > 0)
                        {
                            XElement _rejectedstockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                _item.Product.Id, 0, 0, _item.RejectedQty, _item.Gross,
                                _item.Size.Id, _item.Color.Id, _headerData.RejectedBin.Id, 0, string.Empty, 0);
                            _stockLedgerDataXElement.Add(_rejectedstockXElement);
                        }
                    }
                }
            }
            // UnPendingItem rows add nothing, yet their row position is still used up as a serial.
            return _stockLedgerDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger Data XElement Row Wise For Input
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // Builds stock-in movements for positive size entries, mirroring the output method
            // with the quantity pairs swapped.
            XElement _stockLedgerDataXElement = new XElement("StockLedger");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                // Only the first Count − 1 rows are read.
                if (_i < _bodyDataSource.Count - 1)
                {
                    _i++;
                    foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                    {
                        if (_sizeWiseProductItem.Qty > 0)
                        {
                            // This method has no pending-type check, so every positive size entry
                            // is posted. Qty × CF and Qty × Rate go into the first pair and the
                            // second pair is zero, the reverse of
                            // GetStockLedgerDataXElementRowWiseForOutput.
                            _childSNo++;
                            //Rows Calculations
                            decimal _grossAmountWithoutDisc = _sizeWiseProductItem.Qty * _item.Rate;
                            //STOCK LEDGER
                            XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                _item.Product.Id, _sizeWiseProductItem.Qty * _item.CF, _grossAmountWithoutDisc, 0, 0,
                                _sizeWiseProductItem.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                            // Each line goes to the header storage bin, using the size entry's
                            // size and the row's colour.
                            _stockLedgerDataXElement.Add(_stockXElement);
                        }
                    }
                }
            }
            return _stockLedgerDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger XElement Row Wise For Stock Replacement Input And Output
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForStockReplacementInputAndOutput()
        {
            // Writes a pair of movements for each grid row before the last, with no quantity
            // filter.
            XElement _stockLedgerDataXElement = new XElement("StockLedger");

            int _childSNo = 0;
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                if (_childSNo < _bodyDataSource.Count - 1)
                {
                    // The serial is the 1-based row position, and both elements built next share
                    // it.
                    _childSNo++;
                    //STOCK REPLACEMENT IN LEDGER
                    XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                        _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                        _item.Product.Id, _item.QtyInBase, _item.Gross, 0, 0,
                        _item.Size.Id, _item.Color.Id, _headerData.DamagedBin.Id, 0, string.Empty, 0);
                    //STOCK REPLACEMENT OUT LEDGER
                    XElement _stockReplacementXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                        _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        _item.Product.Id, 0, 0, _item.QtyInBase, _item.Gross, _item.Size.Id, _item.Color.Id, _headerData.StorageBin.Id,
                        0, string.Empty, 0);
                    // Add with two arguments appends both in order. The first line holds QtyInBase
                    // and Gross in the first pair against the damaged bin, and the second holds
                    // the same figures in the second pair against the storage bin.
                    _stockLedgerDataXElement.Add(_stockXElement, _stockReplacementXElement);
                }
            }
            // A grid with zero or one row yields an empty "StockLedger".
            return _stockLedgerDataXElement;
        }

        /// <summary>
        /// Get Stock Ledger Data XElement Row Wise SRAgainst For Input
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseSRAgainstForInput()
        {
            // Builds stock-in movements for sales returns against an invoice. It matches
            // GetStockLedgerDataXElementRowWiseForInput except for the text passed in the string
            // argument.
            XElement _stockLedgerDataXElement = new XElement("StockLedger");

            int _childSNo = 0;
            int _i = 0;//TO AVOID LAST CELL CO-LOUMN OF GRID FOR EDIT MODE
            foreach (ProductionFENTAZASalesBodyData _item in _bodyDataSource)
            {   //TO AVOID LAST CELL CO-LOUMN OF GRID
                if (_i < _bodyDataSource.Count - 1)
                {
                    // Only the first Count − 1 rows are read.
                    _i++;
                    foreach (ProductsSizeWiseQtyData _sizeWiseProductItem in _item.SizesDataSource)
                    {
                        if (_sizeWiseProductItem.Qty > 0)
                        {
                            // Serials count positive size entries across all rows.
                            _childSNo++;
                            //Rows Calculations
                            decimal _grossAmountWithoutDisc = _sizeWiseProductItem.Qty * _item.Rate;
                            //STOCK LEDGER
                            MstBaseUnitData _mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_item.Product.Id);

                            // The base unit data is fetched for each positive size entry, so a row
                            // with three sizes looks up the same product three times. Line info is
                            // attached only when RMA is enabled and the product's
                            // IsSerialNoProduct matches one of the three listed barcode type
                            // values.
                            if (LoginUserOptions.EnableRMA &&
                                (_mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BB)) ||
                                _mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BMBC)) ||
                                _mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.MBBC))))
                            {
                                // Same quantities, value, size, colour and bin as the other
                                // branch, but the row's LineInfo is passed in the string argument.
                                XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                    _item.Product.Id, _sizeWiseProductItem.Qty * _item.CF, _grossAmountWithoutDisc, 0, 0,
                                    _sizeWiseProductItem.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, _item.LineInfo, 0);
                                _stockLedgerDataXElement.Add(_stockXElement);
                            }
                            else
                            {
                                // Every other product or setting passes string.Empty in that
                                // argument.
                                XElement _stockXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _childSNo,
                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                    _item.Product.Id, _sizeWiseProductItem.Qty * _item.CF, _grossAmountWithoutDisc, 0, 0,
                                    _sizeWiseProductItem.Size.Id, _item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                                _stockLedgerDataXElement.Add(_stockXElement);
                            }
                        }
                    }
                }
            }
            // Returns the accumulated "StockLedger" element, which is empty when no size entry
            // qualifies.
            return _stockLedgerDataXElement;
        }

    }
}
