/*
 * Builds the XML fragments a sales voucher is saved with: ledger postings for sales returns,
 * per-row tax-account mappings, and stock ledger and stock valuation rows for stock going out,
 * coming in, or being moved to a reserve bin. Every builder reads the shared grid collections
 * (_bodyDataSource, _chargesDeductionDataSource, _paymentsDataSource) plus _headerData and
 * _footerData, and hands each row to VoucherDataHelper to make the child element. The last entry
 * of each grid is treated as the blank entry row and is left out. The against-invoice ledger
 * builder also writes _headerData.RoundoffAccount; the other builders only read shared state.
 */
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Returns a "Ledger" element for a sales return: one entry per non-zero amount on each
        /// body row, then round-off, loyalty, charge/deduction and payment entries from the footer
        /// grids. When AT is enabled but this voucher is not AT, the element is returned with no
        /// children.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForAT()
        {
            XElement ledgerData = new XElement("Ledger");
            // Counts only the body rows that get posted, so numbering stays consecutive when rows
            // with no quantity are skipped.
            int rowNo = 0;


            // AT off means every voucher posts; AT on means only a voucher with isAT set posts.
            // Example: EnableAT true and isAT false leaves isEligible false, and no entries are
            // added.
            bool isEligible = false;

            if (!LoginUserOptions.EnableAT)
            {
                isEligible = true;
            }
            else
            {
                if (isAT)
                {
                    isEligible = true;
                }
            }

            if (isEligible)
            {
                // ToList walks a copy of the grid. The lambda captures rowNo, so its increments
                // carry over from row to row.
                _bodyDataSource.ToList().ForEach(body =>
                {
                    // don't save last empty row to db
                    if (rowNo < this._bodyDataSource.Count - 1)
                    {
                        // The guard above caps numbered rows at Count - 1, which keeps the
                        // trailing blank row out. Rows with zero or negative quantity get no
                        // number and post nothing. Example: with 4 rows, of which the second has
                        // Qty 0, rows one and three become rows 1 and 2.
                        if (body.Qty > 0)
                        {
                            rowNo++;

                            #region postModificationDistrburtion

                            #region TaxPosting

                            // no need to post vat amount seperately

                            #endregion TaxPosting




                            #region AccountsPosting
                            if (body.AssVal != Decimal.Zero)
                            {
                                // The assessable value goes to the row's contra account in the
                                // second amount slot, with the first slot zero. Its converted
                                // amount is the row's precomputed AssValInCC rather than a product
                                // computed here.
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, body.ContraAccount.Id, Decimal.Zero, body.AssVal, body.LineInfo, 0, decimal.Zero, body.AssValInCC);
                            }

                            // Each tax below posts to its own account when that account id is
                            // positive and falls back to the row's contra account otherwise. The
                            // converted amount is the tax times the header exchange rate. Example:
                            // ST 18 at rate 1.5 posts 18 and 27.
                            if (body.ST != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.STAccountId > 0)
                                {
                                    taxId = body.STAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.ST * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.ST, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // Cess follows the same account fallback and conversion as ST. Every
                            // entry from this row shares one row number.
                            if (body.Cess != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.CessAccountId > 0)
                                {
                                    taxId = body.CessAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.Cess * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.Cess, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // The education cess entry is placed after the cess entry. The
                            // against-invoice builder posts these two in the opposite order.
                            if (body.EdCess != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.EdCessAccountId > 0)
                                {
                                    taxId = body.EdCessAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.EdCess * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.EdCess, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // The secondary education cess uses the same fallback and rate
                            // conversion.
                            if (body.SHEdCess != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.SHEdCessAccountId > 0)
                                {
                                    taxId = body.SHEdCessAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.SHEdCess * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.SHEdCess, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // A row gets at most one entry for VAT or CST. VAT wins whenever it is
                            // non-zero. Example: VAT 5 and CST 3 post only the 5, against the VAT
                            // account or the contra account.
                            if (body.VAT != Decimal.Zero || body.CST != Decimal.Zero)
                            {
                                decimal vc = 0;
                                decimal vd = 0;

                                long taxId = 0;
                                if (body.VAT != Decimal.Zero)
                                {
                                    if (body.VATAccountId > 0)
                                    {
                                        taxId = body.VATAccountId;
                                    }
                                    else
                                    {
                                        taxId = body.ContraAccount.Id;
                                    }

                                    vc = body.VAT;
                                    vd = body.VAT * _headerData.ExchangeRate;
                                }
                                else
                                {
                                    if (body.CSTAccountId > 0)
                                    {
                                        taxId = body.CSTAccountId;
                                    }
                                    else
                                    {
                                        taxId = body.ContraAccount.Id;
                                    }
                                    vc = body.CST;
                                    vd = body.CST * _headerData.ExchangeRate;
                                }

                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, vc, body.LineInfo, 0, decimal.Zero, vd);
                            }

                            #endregion AccountsPosting

                            #endregion postModificationDistrburtion
                        }
                    }
                });

                #region HeaderPosting Taxes, charges, deductions
                #region Round-off
                // Round-off is posted once for the whole voucher, not per row.
                if (this._footerData.Roundoff != Decimal.Zero)
                {
                    decimal r_c = 0;
                    decimal r_d = 0;
                    decimal r_t = 0;
                    decimal r_sd = 0;

                    // The sign picks the slot. A negative round-off goes into the first slot as
                    // its absolute value, and a positive one goes into the second. Example: -0.40
                    // at rate 2 gives r_c 0.40 and r_t 0.80, with r_d and r_sd left at 0.
                    if (_footerData.Roundoff < 0)
                    {
                        r_c = Math.Abs(_footerData.Roundoff);
                        r_t = Math.Abs(r_c * _headerData.ExchangeRate);
                    }
                    else
                    {
                        r_d = _footerData.Roundoff;
                        r_sd = Math.Abs(r_d * _headerData.ExchangeRate);
                    }

                    long raId = 0;

                    var gs = LoginUserSession._getGeneralSettingsData;
                    // When the general setting DoNotPostToSaleAccount is 1, round-off goes to the
                    // configured sales round-off account. Otherwise it goes to the header's contra
                    // account. The id is kept in a local variable, so _headerData is not changed.
                    if (gs.DoNotPostToSaleAccount == 1)
                    {
                        raId = gs.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        raId = _headerData.ContraAccount.Id;
                    }

                    // The round-off entry always uses row number 1 and empty line info.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 1, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, raId, r_c, r_d, "", 0, r_t, r_sd);
                }

                #endregion Round-off
                #region Loyality Amount
                // A redeemed loyalty value is posted only when it is positive, in the first amount
                // slot with row number 0. This entry passes DateAsString, while the other entries
                // pass DateAsyyyyMMdd.
                if (this._footerData.RevRedeemValue > 0)
                {
                    decimal amountInCC = this._footerData.RevRedeemValue * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.LoyalityAccount.Id, this._footerData.RevRedeemValue, Decimal.Zero, "", 0, amountInCC, decimal.Zero);
                }

                #endregion Loyality Amount
                #region Charges & Deductions

                // The footer totals gate the loop. If both charges and deductions are zero, the
                // grid is not read at all.
                if (this._footerData.Charges != Decimal.Zero || this._footerData.Deductions != Decimal.Zero)
                {
                    int i = 0;
                    this._chargesDeductionDataSource.ToList().ForEach(item =>
                    {
                        i++;

                        // i counts every grid item, so the check i < Count drops only the final
                        // blank item. Example: 3 items post items 1 and 2 as rows 1 and 2.
                        // Deductions go in the first slot and charges in the second, each with its
                        // own converted figure, under type flag 1.
                        if (i < _chargesDeductionDataSource.Count)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerData, this._menuItemId, this._transId, i, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, item.Account.Id, item.Deductions, item.Charges, item.LineInfo, 1, item.DeductionsInCC, item.ChargesInCC);
                        }
                    });
                }

                #endregion Charges & Deductions
                #region Payments

                // Payments are read only when the footer payment total is non-zero.
                if (this._footerData.Payments != Decimal.Zero)
                {
                    int i = 0;
                    this._paymentsDataSource.ToList().ForEach(item =>
                    {
                        i++;

                        if (i < _paymentsDataSource.Count)
                        {
                            // Each payment amount goes into the first slot with its converted
                            // amount, under type flag 2. As with charges, the last grid item is
                            // skipped.
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerData, this._menuItemId, this._transId, i, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, item.Account.Id, item.Amount, Decimal.Zero, item.LineInfo, 2, item.AmountInCC, decimal.Zero);
                        }
                    });
                }
                #endregion Payments
                #endregion HeaderPosting Taxes, charges, deductions
            }

            // An ineligible voucher gets an empty "Ledger" element, not null.
            return ledgerData;
        }

        /// <summary>
        /// Builds the same ledger as the sales-return builder above, for a return made against an
        /// invoice. There are two differences. The education cess entry is added before the cess
        /// entry, which changes element order. Round-off stores the chosen account in
        /// _headerData.RoundoffAccount, so callers read the updated header afterwards.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsAgainstInvoiceForAT()
        {
            XElement ledgerData = new XElement("Ledger");
            // Numbers only posted rows, and its numbering matches the RNo that
            // GetBodyTaxAccountsDataXElementForSRAgainstInvoice assigns.
            int rowNo = 0;

            bool isEligible = false;

            if (!LoginUserOptions.EnableAT)
            {
                isEligible = true;
            }
            else
            {
                if (isAT)
                {
                    isEligible = true;
                }
            }

            if (isEligible)
            {
                _bodyDataSource.ToList().ForEach(body =>
                {
                    // don't save last empty row to db
                    if (rowNo < this._bodyDataSource.Count - 1)
                    {
                        // Only rows with a positive quantity are numbered and posted. The Count -
                        // 1 cap on rowNo keeps the trailing blank row out.
                        if (body.Qty > 0)
                        {
                            rowNo++;

                            #region postModificationDistrburtion

                            #region InventoryPosting

                            // no stock posting for AT

                            #endregion InventoryPosting

                            #region TaxPosting

                            // no need to post any tax amounts seperately

                            #endregion TaxPosting




                            #region AccountsPosting
                            if (body.AssVal != Decimal.Zero)
                            {
                                // The assessable value goes into the second slot against the row
                                // contra account, using the precomputed converted value.
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, body.ContraAccount.Id, Decimal.Zero, body.AssVal, body.LineInfo, 0, decimal.Zero, body.AssValInCC);
                            }

                            // The tax account falls back to the contra account when STAccountId is
                            // not positive. The converted amount is ST times the exchange rate.
                            if (body.ST != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.STAccountId > 0)
                                {
                                    taxId = body.STAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }


                                decimal amountInCC = body.ST * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.ST, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // Posted before cess here, so within one row the education cess
                            // element comes first.
                            if (body.EdCess != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.EdCessAccountId > 0)
                                {
                                    taxId = body.EdCessAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.EdCess * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.EdCess, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // Cess uses the same fallback rule and rate conversion.
                            if (body.Cess != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.CessAccountId > 0)
                                {
                                    taxId = body.CessAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.Cess * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.Cess, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // The secondary education cess is handled the same way.
                            if (body.SHEdCess != Decimal.Zero)
                            {
                                long taxId = 0;

                                if (body.SHEdCessAccountId > 0)
                                {
                                    taxId = body.SHEdCessAccountId;
                                }
                                else
                                {
                                    taxId = body.ContraAccount.Id;
                                }

                                decimal amountInCC = body.SHEdCess * _headerData.ExchangeRate;
                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, body.SHEdCess, body.LineInfo, 0, decimal.Zero, amountInCC);
                            }

                            // VAT takes precedence over CST. A row with both non-zero posts only
                            // its VAT amount.
                            if (body.VAT != Decimal.Zero || body.CST != Decimal.Zero)
                            {
                                decimal vc = 0;
                                decimal vd = 0;
                                long taxId = 0;
                                if (body.VAT != Decimal.Zero)
                                {
                                    if (body.VATAccountId > 0)
                                    {
                                        taxId = body.VATAccountId;
                                    }
                                    else
                                    {
                                        taxId = body.ContraAccount.Id;
                                    }
                                    vc = body.VAT;
                                    vd = body.VAT * _headerData.ExchangeRate;
                                }
                                else
                                {
                                    if (body.CSTAccountId > 0)
                                    {
                                        taxId = body.CSTAccountId;
                                    }
                                    else
                                    {
                                        taxId = body.ContraAccount.Id;
                                    }
                                    vc = body.CST;
                                    vd = body.CST * _headerData.ExchangeRate;
                                }

                                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, taxId, Decimal.Zero, vc, body.LineInfo, 0, decimal.Zero, vd);
                            }

                            #endregion AccountsPosting

                            #endregion postModificationDistrburtion
                        }
                    }
                });

                #region HeaderPosting Taxes, charges, deductions
                #region Round-off
                // The variable names are swapped compared with the sales-return builder, but the
                // slot placement is the same: the first slot gets the absolute negative round-off
                // and the second slot gets a positive one.
                if (this._footerData.Roundoff != Decimal.Zero)
                {
                    decimal r_d = 0;
                    decimal r_c = 0;
                    decimal r_sd = 0;
                    decimal r_t = 0;

                    // Example: -0.25 at rate 4 gives r_d 0.25 and r_sd 1.00 in the first pair of
                    // slots, with r_c and r_t left at 0.
                    if (_footerData.Roundoff < 0)
                    {
                        r_d = Math.Abs(_footerData.Roundoff);
                        r_sd = Math.Abs(r_d * _headerData.ExchangeRate);
                    }
                    else
                    {
                        r_c = _footerData.Roundoff;
                        r_t = Math.Abs(r_c * _headerData.ExchangeRate);
                    }

                    // The same DoNotPostToSaleAccount rule as the sales-return builder picks the
                    // account.
                    var gs = LoginUserSession._getGeneralSettingsData;
                    if (gs.DoNotPostToSaleAccount == 1)
                    {
                        // This writes the shared header, so the chosen round-off account stays on
                        // _headerData after the method returns.
                        _headerData.RoundoffAccount = gs.SalesRoundoffAccount.BaseData;
                    }
                    else
                    {
                        _headerData.RoundoffAccount = _headerData.ContraAccount;
                    }
                    // Reads the account just stored on the header and always uses row number 1.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 1, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.RoundoffAccount.Id, r_d, r_c, "", 0, r_sd, r_t);
                }

                #endregion Round-off
                #region Loyality Amount
                // A loyalty redemption is posted only when it is positive, with row 0 and the
                // first slot.
                if (this._footerData.RevRedeemValue > 0)
                {
                    decimal amountInCC = this._footerData.RevRedeemValue * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.LoyalityAccount.Id, this._footerData.RevRedeemValue, Decimal.Zero, "", 0, amountInCC, decimal.Zero);
                }

                #endregion Loyality Amount
                #region Charges & Deductions

                // Skipped when both footer totals are zero, whatever the grid holds.
                if (this._footerData.Charges != Decimal.Zero || this._footerData.Deductions != Decimal.Zero)
                {
                    int i = 0;
                    this._chargesDeductionDataSource.ToList().ForEach(item =>
                    {
                        i++;

                        // Skips the last grid item as the blank row. Each remaining item keeps its
                        // grid position as its row number.
                        if (i < _chargesDeductionDataSource.Count)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerData, this._menuItemId, this._transId, i, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, item.Account.Id, item.Deductions, item.Charges, item.LineInfo, 1, item.DeductionsInCC, item.ChargesInCC);
                        }
                    });
                }

                #endregion Charges & Deductions
                #region Payments

                // Payments are gated on a non-zero footer total.
                if (this._footerData.Payments != Decimal.Zero)
                {
                    int i = 0;
                    this._paymentsDataSource.ToList().ForEach(item =>
                    {
                        i++;

                        // Example: 4 payment items post items 1 to 3, each in the first slot with
                        // flag 2.
                        if (i < _paymentsDataSource.Count)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerData, this._menuItemId, this._transId, i, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, item.Account.Id, item.Amount, Decimal.Zero, item.LineInfo, 2, item.AmountInCC, decimal.Zero);
                        }
                    });
                }
                #endregion Payments
                #endregion HeaderPosting Taxes, charges, deductions
            }

            return ledgerData;
        }

        /// <summary>
        /// Lists the tax accounts chosen on each body row as "BodyTaxAccountsData" children. Rows
        /// are numbered by grid position and include rows whose quantity is zero.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccounts = new XElement("BodyTaxAccounts");
            int i = 0;

            foreach (var item in this._bodyDataSource)
            {
                i++;
                // i counts every row, so i < Count leaves out only the trailing blank row.
                if (i < this._bodyDataSource.Count)
                {
                    long seId = 0;
                    // For rows whose tax type is EduCess or AddnlEduCess, the cess account is
                    // written under the EdCessAccountId attribute. Other rows write their own
                    // EdCessAccountId.
                    if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.EduCess)) || item.taxTypeId.Equals(Convert.ToInt32(TaxType.AddnlEduCess)))
                        seId = item.CessAccountId;
                    else
                        seId = item.EdCessAccountId;

                    // The account ids are written as the row holds them. A zero id is written as
                    // is, without the contra-account fallback the ledger builders apply.
                    var result = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", i),
                        new XAttribute("VATAccountId", item.VATAccountId),
                        new XAttribute("CSTAccountId", item.CSTAccountId),
                        new XAttribute("STAccountId", item.STAccountId),
                        new XAttribute("BEDAccountId", item.BEDAccountId),
                        new XAttribute("EdCessAccountId", seId),
                        new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId)
                    );

                    bodyTaxAccounts.Add(result);
                }
            }

            return bodyTaxAccounts;
        }




        /// <summary>
        /// Same mapping as GetBodyTaxAccountsDataXElement, but only for rows with a positive
        /// quantity. Those rows are numbered consecutively, so RNo lines up with the row numbers of
        /// the against-invoice ledger entries.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSRAgainstInvoice()
        {
            XElement bodyTaxAccounts = new XElement("BodyTaxAccounts");
            int i = 0;

            foreach (var item in this._bodyDataSource)
            {
                if (item.Qty > 0)
                {
                    // i advances only for rows with positive quantity. Example: quantities 2, 0, 5
                    // and a blank row give RNo 1 and 2.
                    i++;
                    // Caps RNo at Count - 1, the same maximum that the ledger builder's rowNo can
                    // reach.
                    if (i < this._bodyDataSource.Count)
                    {
                        long seId = 0;
                        if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.EduCess)) || item.taxTypeId.Equals(Convert.ToInt32(TaxType.AddnlEduCess)))
                            seId = item.CessAccountId;
                        else
                            seId = item.EdCessAccountId;

                        var result = new XElement("BodyTaxAccountsData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", i),
                            new XAttribute("VATAccountId", item.VATAccountId),
                            new XAttribute("CSTAccountId", item.CSTAccountId),
                            new XAttribute("STAccountId", item.STAccountId),
                            new XAttribute("BEDAccountId", item.BEDAccountId),
                            new XAttribute("EdCessAccountId", seId),
                            new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId)
                        );

                        bodyTaxAccounts.Add(result);
                    }
                }
            }

            return bodyTaxAccounts;
        }

        /// <summary>
        /// Builds "StockLedger" rows for stock going out. Quantity and value go in the second
        /// quantity/value pair, the pair the Input builders leave zero.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerData = new XElement("StockLedger");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                // rowNo advances for every row before the pending-type check. Rows filtered out
                // below still use up a row number, so numbers can have gaps.
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    rowNo++;
                    // Rows whose PendingTypeId is NotApplicable get no stock entry.
                    if (!(body.PendingTypeId == Convert.ToInt32(PendingType.NotApplicable)))
                    {
                        // Free quantity is added to the base quantity, but the value is the
                        // assessable value alone. Example: QtyInBase 10 and FreeQty 2 post 12
                        // units at AssVal, from the header storage bin.
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, 0, 0, body.QtyInBase + body.FreeQty, body.AssVal, body.Size.Id, body.Color.Id, this._headerData.StorageBin.Id);
                        stockLedgerData.Add(stockLedgerDataRow);
                    }
                }
            });

            return stockLedgerData;
        }



        /// <summary>
        /// Builds "StockValuation" rows for outgoing stock, with the same pending-type filter and
        /// free-quantity addition as GetStockLedgerDataXElementRowWiseForOutput.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutputForDeliveriesMul()
        {
            XElement stockValuationData = new XElement("StockValuation");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    // rowNo here serves only as the Count - 1 cap. The element is numbered with
                    // the row's own RNo.
                    rowNo++;
                    if (!(body.PendingTypeId == Convert.ToInt32(PendingType.NotApplicable)))
                    {
                        // The converted value is AssVal times the exchange rate, and the rate and
                        // currency are passed alongside. Example: AssVal 100 at rate 0.5 gives 50.
                        XElement stockValuationDataRow = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, body.RNo, this._headerData.DateAsString, this._headerData.StorageBin.Id, body.Product.Id, 0, 0, 0, body.QtyInBase + body.FreeQty, body.AssVal, body.AssVal * _headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationData.Add(stockValuationDataRow);
                    }
                }
            });

            return stockValuationData;
        }


        /// <summary>
        /// Builds outgoing "StockLedger" rows for deliveries. The accepted quantity is booked from
        /// the storage bin, and any rejected quantity from the rejected bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForDeliveries()
        {
            XElement stockLedgerData = new XElement("StockLedger");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                // Numbering advances for every row, including rows skipped by the pending-type
                // check.
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    rowNo++;
                    if (!(body.PendingTypeId == Convert.ToInt32(PendingType.NotApplicable)))
                    {
                        // Only AcceptedQty is used. Free quantity is not added here.
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, 0, 0, body.AcceptedQty, body.AssVal, body.Size.Id, body.Color.Id, this._headerData.StorageBin.Id);
                        stockLedgerData.Add(stockLedgerDataRow);

                        // A row with rejected quantity yields a second element with the same row
                        // number and the rejected bin. Example: Accepted 8 and Rejected 2 give two
                        // elements of 8 and 2 units, and each carries the row's AssVal.
                        if (body.RejectedQty > Decimal.Zero)
                        {
                            XElement stockLedgerData1 = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, 0, 0, body.RejectedQty, body.AssVal, body.Size.Id, body.Color.Id, this._headerData.RejectedBin.Id);
                            stockLedgerData.Add(stockLedgerData1);
                        }
                    }
                }
            });

            return stockLedgerData;
        }


        /// <summary>
        /// Valuation counterpart of GetStockLedgerDataXElementRowWiseForOutputForDeliveries. It
        /// splits each row into accepted and rejected elements the same way and numbers them by
        /// rowNo.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            XElement stockValuationData = new XElement("StockValuation");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    rowNo++;
                    if (!(body.PendingTypeId == Convert.ToInt32(PendingType.NotApplicable)))
                    {
                        // Accepted quantity is valued at AssVal, with the converted value being
                        // AssVal times the exchange rate.
                        XElement stockValuationDataRow = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsString, this._headerData.StorageBin.Id, body.Product.Id, 0, 0, 0, body.AcceptedQty, body.AssVal, body.AssVal * _headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationData.Add(stockValuationDataRow);

                        // The rejected element goes to the header's rejected bin under the same
                        // row number.
                        if (body.RejectedQty > 0)
                        {
                            XElement stockValuationData1 = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsString, this._headerData.RejectedBin.Id, body.Product.Id, 0, 0, 0, body.RejectedQty, body.AssVal, body.AssVal * _headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                            stockValuationData.Add(stockValuationData1);
                        }
                    }
                }
            });

            return stockValuationData;
        }

        /// <summary>
        /// Builds "StockLedger" rows for incoming stock into the header storage bin. Quantity and
        /// value go in the first pair and the second pair is zero.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerData = new XElement("StockLedger");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    // Only positive-quantity rows are numbered, so row numbers stay consecutive.
                    if (body.Qty > 0)
                    {
                        rowNo++;
                        // Uses QtyInBase without free quantity, valued at AssVal.
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, body.QtyInBase, body.AssVal, 0, 0, body.Size.Id, body.Color.Id, this._headerData.StorageBin.Id);
                        stockLedgerData.Add(stockLedgerDataRow);
                    }
                }
            });

            return stockLedgerData;
        }

        /// <summary>
        /// Valuation counterpart of GetStockLedgerDataXElementRowWiseForInput, with the same Qty
        /// &gt; 0 filter and numbering.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement stockValuationData = new XElement("StockValuation");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    if (body.Qty > 0)
                    {
                        rowNo++;
                        // Quantity, value and converted value fill the first triple, and the
                        // second triple is zero. Example: QtyInBase 4 and AssVal 80 at rate 2 give
                        // 4, 80 and 160.
                        XElement stockValuationDataRow = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsString, this._headerData.StorageBin.Id, body.Product.Id, body.QtyInBase, body.AssVal, body.AssVal * _headerData.ExchangeRate, 0, 0, 0, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationData.Add(stockValuationDataRow);
                    }
                }
            });

            return stockValuationData;
        }



        /// <summary>
        /// Builds outgoing "StockLedger" rows from the storage bin for proforma sales. Only
        /// positive-quantity rows are numbered.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForProformaSales()
        {
            XElement stockLedgerData = new XElement("StockLedger");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    if (body.Qty > 0)
                    {
                        rowNo++;
                        // QtyInBase only, with no free quantity, in the second pair.
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, 0, 0, body.QtyInBase, body.AssVal, body.Size.Id, body.Color.Id, this._headerData.StorageBin.Id);
                        stockLedgerData.Add(stockLedgerDataRow);
                    }
                }
            });

            return stockLedgerData;
        }


        /// <summary>
        /// Books the same rows into the header reserve bin using the first pair. Its filter and
        /// counter match the proforma builder, so each row gets the same number in both.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForReserveBin()
        {
            XElement stockLedgerData = new XElement("StockLedger");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    if (body.Qty > 0)
                    {
                        rowNo++;
                        // Pairs with the proforma entry for the same row: the storage bin is
                        // reduced there and the reserve bin is increased here, by equal quantity
                        // and value.
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Location.Id, body.Product.Id, body.QtyInBase, body.AssVal, 0, 0, body.Size.Id, body.Color.Id, this._headerData.ReserveBin.Id);
                        stockLedgerData.Add(stockLedgerDataRow);
                    }
                }
            });

            return stockLedgerData;
        }



        /// <summary>
        /// Outgoing valuation for proforma sales from the storage bin. It numbers rows the same way
        /// as the matching stock ledger builder.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForProformaSales()
        {
            XElement stockValuationData = new XElement("StockValuation");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    if (body.Qty > 0)
                    {
                        rowNo++;
                        // The second triple holds QtyInBase, AssVal and AssVal times the exchange
                        // rate.
                        XElement stockValuationDataRow = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsString, this._headerData.StorageBin.Id, body.Product.Id, 0, 0, 0, body.QtyInBase, body.AssVal, body.AssVal * _headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationData.Add(stockValuationDataRow);
                    }
                }
            });

            return stockValuationData;
        }


        /// <summary>
        /// Incoming valuation into the reserve bin. It mirrors the proforma valuation row by row,
        /// with the same numbering.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForReserveBin()
        {
            XElement stockValuationData = new XElement("StockValuation");

            int rowNo = 0;

            this._bodyDataSource.ToList().ForEach(body =>
            {
                if (rowNo < this._bodyDataSource.Count - 1)
                {
                    if (body.Qty > 0)
                    {
                        rowNo++;
                        // The first triple holds quantity, value and converted value, and the
                        // second triple is zero.
                        XElement stockValuationDataRow = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, rowNo, this._headerData.DateAsString, this._headerData.ReserveBin.Id, body.Product.Id, body.QtyInBase, body.AssVal, body.AssVal * _headerData.ExchangeRate, 0, 0, 0, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationData.Add(stockValuationDataRow);
                    }
                }
            });

            return stockValuationData;
        }


    }
}
