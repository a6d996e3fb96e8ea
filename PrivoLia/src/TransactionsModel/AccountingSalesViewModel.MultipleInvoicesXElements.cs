/*
 * Builds the XML fragments that a multi-invoice sales save submits for one invoice: product rows,
 * the pending balance, pending setoffs, ledger postings, stock ledger and stock valuation, each
 * under its own root element. Every method takes the same list of body rows for that invoice and
 * reads shared view-model state: _menuItemId, _transId, _headerData, _footerData and the
 * _pendingId counter. Row counters restart at 1 inside each method, so ids are only unique within
 * one fragment. The methods that read filterList[0] need a non-empty list. The pending-balance
 * method advances _pendingId, so calling it once per invoice gives sequential pending ids across
 * invoices.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel {
    public partial class AccountingSalesViewModel {

        #region Multiple Invoices

        /// <summary>
        /// Emits one ProductsData element per body row, in list order. It also writes the 1-based
        /// position back into each row's RNo, so the caller's objects change. Later code that reads
        /// RNo from the same rows sees the numbering from the last call.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<AccountingSalesBodyData> filterList) {
            XElement _xProductsData = new XElement("Products");

            int i = 0;

            foreach (AccountingSalesBodyData ASBD in filterList) {
                i += 1;
                // The RNo attribute below uses i rather than ASBD.RNo; both hold the same value
                // once this line has run.
                ASBD.RNo = i;

                decimal _moduleCess = 0m;
                decimal _moduleCessRate = 0m;

                // For the ExemptedStates and SpecialEconomicZone tax types, the EdCess attributes
                // carry the row's Cess and CessRate. For any other tax type they carry EdCess and
                // EdCessRate. Either way, only one of the two pairs reaches the product row.
                if (ASBD.taxTypeId.Equals(Convert.ToInt32(TaxType.ExemptedStates)) || ASBD.taxTypeId.Equals(Convert.ToInt32(TaxType.SpecialEconomicZone))) {
                    _moduleCessRate = ASBD.CessRate;
                    _moduleCess = ASBD.Cess;
                } else {
                    _moduleCessRate = ASBD.EdCessRate;
                    _moduleCess = ASBD.EdCess;
                }

                // Several attributes are fixed at zero (free quantity, BED, customs, warehouse,
                // department, project and cost centres). Some columns carry values from
                // differently named fields: SHEdCess holds WHT, AreaId/BeatId/RouteId hold brand,
                // category and sub-category ids, and Narration2/Narration3 hold PartNo2 and
                // ConsignmentNo. DueDate, Date2 and Date3 are stamped with today's local date at
                // build time, not the invoice date.
                XElement _xProductsDataItem = new XElement("ProductsData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", i),
                       new XAttribute("PendingId", ASBD.PendingId),
                       new XAttribute("ProductId", ASBD.Product.Id),
                       new XAttribute("ContraAccountId", ASBD.ContraAccount.Id),
                       new XAttribute("UnitId", ASBD.Unit.Id),
                       new XAttribute("Qty", ASBD.Qty),
                       new XAttribute("CF", ASBD.CF),
                       new XAttribute("FreeUnitId", 0),
                       new XAttribute("FreeCF", 0),
                       new XAttribute("FreeQty", 0),
                       new XAttribute("MRP", ASBD.MRP),
                       new XAttribute("MRPAmount", ASBD.MRPAmount),
                       new XAttribute("Rate", ASBD.Rate),
                       new XAttribute("Gross", ASBD.Gross),
                       new XAttribute("DiscRate", ASBD.DiscRate),
                       new XAttribute("Disc", ASBD.Disc),
                       new XAttribute("AddlDiscRate", ASBD.AddlDiscRate),
                       new XAttribute("AddlDisc", ASBD.AddlDisc),
                       new XAttribute("GrossMinusDisc", ASBD.GrossMinusDisc),
                       new XAttribute("AssVal", ASBD.AssVal),
                       new XAttribute("ServiceTaxRate", ASBD.STRate),
                       new XAttribute("ServiceTax", ASBD.ST),
                       new XAttribute("BEDRate", "0"),
                       new XAttribute("BED", "0"),
                       new XAttribute("EdCessRate", _moduleCessRate),
                       new XAttribute("EdCess", _moduleCess),
                       new XAttribute("SHEdCessRate", ASBD.WHTRate),
                       new XAttribute("SHEdCess", ASBD.WHT),
                       new XAttribute("CSTRate", ASBD.CSTRate),
                       new XAttribute("CST", ASBD.CST),
                       new XAttribute("VATRate", ASBD.VATRate),
                       new XAttribute("VAT", ASBD.VAT),
                       new XAttribute("Net", ASBD.Net),
                       new XAttribute("LocationId", _headerData.Location.Id),
                       new XAttribute("WarehouseId", "0"),
                       new XAttribute("AgentId", _headerData.Agent.Id),
                       new XAttribute("TransporterId", _headerData.Transporter.Id),
                       new XAttribute("ExecutiveId", ASBD.Executive.Id),
                       new XAttribute("DepartmentId", "0"),
                       new XAttribute("DivisionId", _headerData.Division.Id),
                       new XAttribute("ProjectId", "0"),
                       new XAttribute("ProfitCentreId", "0"),
                       new XAttribute("CostCentreId", "0"),
                       new XAttribute("BinId", _headerData.StorageBin.Id),
                       new XAttribute("AreaId", ASBD.Brand.Id),
                       new XAttribute("BeatId", ASBD.Category.Id),
                       new XAttribute("RouteId", ASBD.SubCategory.Id),
                       new XAttribute("LineInfo", ASBD.LineInfo),
                       new XAttribute("SizeId", ASBD.Size.Id),
                       new XAttribute("ColorId", ASBD.Color.Id),
                       new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("Narration1", ASBD.Narration1),
                       new XAttribute("Narration2", ASBD.PartNo2),
                       new XAttribute("Narration3", ASBD.ConsignmentNo),
                       new XAttribute("Narration4", ASBD.Narration4),
                       new XAttribute("Narration5", ASBD.Narration5),
                       new XAttribute("Date1", ASBD.ExpiryDateAsString),
                       new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("CustomsDutyRate", Decimal.Zero),
                       new XAttribute("CustomsDuty", Decimal.Zero),
                       new XAttribute("AddlDutyRate", Decimal.Zero),
                       new XAttribute("AddlDuty", Decimal.Zero),
                       new XAttribute("TypeId", ASBD.Type.Id),
                       new XAttribute("SubTypeId", ASBD.SubType.Id),
                       new XAttribute("StyleId", ASBD.Style.Id),
                       new XAttribute("VariantId", ASBD.Variant.Id),
                       new XAttribute("MarginRate", ASBD.MarginPercentage),
                       new XAttribute("SDiscRate", ASBD.SaleDiscPercentage),
                       new XAttribute("RackId", ASBD.Rack.Id),
                       new XAttribute("StyleNo", ASBD.StyleNo),
                       new XAttribute("UPLUG", ASBD.UPLUG)
                       );

                _xProductsData.Add(_xProductsDataItem);
            }

            return _xProductsData;

        }

        /// <summary>
        /// Computes the balance still owed on the invoice and emits at most one PendingData row.
        /// Charges, deductions and payments are matched to the invoice through the first row's
        /// RefBillNo, and only lines with a real account (Account.Id &gt; 0) count. The balance is
        /// sum(Net) + charges − deductions, rounded to a whole unit, minus payments. For example,
        /// Net 1000.40 + charges 50 − deductions 10 gives 1040.40, which rounds to 1040; less
        /// payments of 300, the balance is 740.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultiple(List<AccountingSalesBodyData> filterList) {
            XElement _xPendingData = new XElement("Pending");

            decimal _chargesValue = 0m;
            decimal _deductionValue = 0m;
            decimal _paymentValue = 0m;
            decimal _pendingValue = 0m;

            // The match uses filterList[0] only, so all rows in the list are assumed to share one
            // RefBillNo.
            var _chargesDeductionValueList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();

            if (_chargesDeductionValueList != null && _chargesDeductionValueList.Count > 0) {
                _chargesValue = _chargesDeductionValueList.Sum(x => x.Charges);
                _deductionValue = _chargesDeductionValueList.Sum(x => x.Deductions);
            }

            var _paymentValueList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();

            if (_paymentValueList != null && _paymentValueList.Count > 0) {
                _paymentValue = _paymentValueList.Sum(x => x.Amount);
            }

            decimal _baseValue = filterList.Sum(x => x.Net) + _chargesValue - _deductionValue;

            // Rounds to zero decimals with midpoint away from zero: 1040.50 becomes 1041 and −2.50
            // becomes −3. Banker's rounding would give 1040 and −2 instead.
            decimal _roundoffValue = Decimal.Round(_baseValue, 0, MidpointRounding.AwayFromZero);

            decimal _roundoff = _roundoffValue - _baseValue;

            _pendingValue = _roundoffValue - _paymentValue;

            // The party of the first row decides whether a pending row is created at all. Its
            // BaseData.TypeId is compared against the cash, bank and department party types.
            PartyMstData _party = lh.GetPartyMstData(filterList[0].Party.Id);

            // Cash, bank and department parties get no pending entry, and the method then returns
            // an empty Pending element.
            if (!_party.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.CashParties)) &&
                !_party.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.BankParties)) &&
                !_party.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.DeptParties))) {

                // _pendingId is a shared field incremented before use, so the first row gets
                // previous value + 1, and repeated calls keep counting upward.
                _pendingId += 1;

                // RNo is fixed at 1 because this element never holds more than one row.
                // PendingValue is written as an absolute value. If payments exceed the rounded
                // total, e.g. 1040 − 1100 = −60, the row still shows 60, so the sign is lost.
                XElement _xPendingDataItem = new XElement("PendingData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("PendingId", _pendingId),
                       new XAttribute("RNo", 1),
                       new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.SalesInvoice)),
                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                       new XAttribute("PendingBaseId", filterList[0].Party.Id),
                       new XAttribute("PendingItemId", "0"),
                       new XAttribute("PendingValue", Math.Abs(_pendingValue)),
                       new XAttribute("PendingToBranchId", "0"));

                _xPendingData.Add(_xPendingDataItem);
            }

            return _xPendingData;
        }

        /// <summary>
        /// Emits a PendingSetoffData row for each body row that draws on an earlier pending
        /// document. Rows with PendingTypeId 0 or less, the AvailableQty and DefectiveQty types,
        /// and zero or negative base quantity are skipped. The setoff value is the quantity in base
        /// units, not an amount.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<AccountingSalesBodyData> filterList) {
            XElement _xPendingSetoff = new XElement("PendingSetoff");

            int i = 0;

            foreach (AccountingSalesBodyData ITD in filterList) {

                if (ITD.PendingTypeId > 0 && !ITD.PendingTypeId.Equals(Convert.ToInt32(PendingType.AvailableQty)) && !ITD.PendingTypeId.Equals(Convert.ToInt32(PendingType.DefectiveQty)) && ITD.QtyInBase > Decimal.Zero) {
                    // i counts only the rows that qualify, so RNo stays gapless. If rows 1 and 3
                    // qualify, they get RNo 1 and 2.
                    i += 1;

                    XElement _xPendingSetoffDataItem = new XElement("PendingSetoffData",
                          new XAttribute("PendingId", ITD.PendingId),
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("RNo", i),
                          new XAttribute("PendingSetoffValue", ITD.QtyInBase));

                    _xPendingSetoff.Add(_xPendingSetoffDataItem);
                }
            }
            return _xPendingSetoff;
        }

        /// <summary>
        /// Adds ledger postings in a fixed order. First come the per-row amounts and taxes. Then
        /// the bill discount (single invoice only), the roundoff, each charge or deduction line
        /// with its taxes, and finally each payment. The twelfth helper argument is 0 for body
        /// rows, 1 for charge/deduction lines and 2 for payments. Sales, tax and charge amounts go
        /// in the first amount slot. WHT, bill discount, deductions and payments go in the second.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSIImportSave(List<AccountingSalesBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<PaymentsData> paymentsValidList, int inVoiceCount) {
            int _ledgerId = 0;

            XElement _xLedger = new XElement("Ledger");

            foreach (AccountingSalesBodyData ASBD in filterList) {
                // _ledgerId advances for every row, even one with all amounts zero, so the id
                // always equals the row's position in the list.
                _ledgerId += 1;

                // The assessable value uses the row's own AssValInCC as the converted amount,
                // unlike the taxes below, which multiply by the header exchange rate.
                if (ASBD.AssVal != 0) {
                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, ASBD.ContraAccount.Id, ASBD.AssVal, 0, ASBD.LineInfo, 0, ASBD.AssValInCC, 0);
                }

                // Each tax is posted only when non-zero. It goes to its own account id when that
                // is positive, and otherwise to the row's contra account. The converted amount is
                // the tax times the header exchange rate: ST 18 at rate 1.5 gives 27.
                if (ASBD.ST != 0) {
                    long _contraAccountSC = 0;

                    if (ASBD.STAccountId > 0) {
                        _contraAccountSC = ASBD.STAccountId;
                    } else {
                        _contraAccountSC = ASBD.ContraAccount.Id;
                    }

                    decimal _CC = ASBD.ST * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, _contraAccountSC, ASBD.ST, 0, ASBD.LineInfo, 0, _CC, 0);
                }

                // Same account fallback and conversion as the service tax above, applied to Cess.
                if (ASBD.Cess != 0) {
                    long _contraAccountCC = 0;

                    if (ASBD.CessAccountId > 0) {
                        _contraAccountCC = ASBD.CessAccountId;
                    } else {
                        _contraAccountCC = ASBD.ContraAccount.Id;
                    }

                    decimal _CC = ASBD.Cess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, _contraAccountCC, ASBD.Cess, 0, ASBD.LineInfo, 0, _CC, 0);
                }

                // Same pattern for EdCess. Here the ledger uses the row's EdCess as stored,
                // whereas the product rows may show Cess in the EdCess columns depending on tax
                // type.
                if (ASBD.EdCess != 0) {
                    long _contraAccountEC = 0;

                    if (ASBD.EdCessAccountId > 0) {
                        _contraAccountEC = ASBD.EdCessAccountId;
                    } else {
                        _contraAccountEC = ASBD.ContraAccount.Id;
                    }

                    decimal _CC = ASBD.EdCess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, _contraAccountEC, ASBD.EdCess, 0, ASBD.LineInfo, 0, _CC, 0);
                }

                // Same pattern for SHEdCess, with its own account id falling back to the row's
                // contra account.
                if (ASBD.SHEdCess != 0) {
                    long _contraAccountSHEC = 0;

                    if (ASBD.SHEdCessAccountId > 0) {
                        _contraAccountSHEC = ASBD.SHEdCessAccountId;
                    } else {
                        _contraAccountSHEC = ASBD.ContraAccount.Id;
                    }

                    decimal _CC = ASBD.SHEdCess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, _contraAccountSHEC, ASBD.SHEdCess, 0, ASBD.LineInfo, 0, _CC, 0);
                }

                // VAT and CST share a single posting. VAT wins when both are non-zero, so in that
                // case the CST amount is not posted for the row.
                if (ASBD.VAT != 0 || ASBD.CST != 0) {
                    decimal _contravalue = 0m;
                    decimal _cc = 0m;
                    long _contraAccountVC = 0;

                    if (ASBD.VAT != 0) {
                        if (ASBD.VATAccountId > 0) {
                            _contraAccountVC = ASBD.VATAccountId;
                        } else {
                            _contraAccountVC = ASBD.ContraAccount.Id;
                        }

                        _contravalue = ASBD.VAT;
                        _cc = ASBD.VAT * _headerData.ExchangeRate;
                    } else {
                        if (ASBD.CSTAccountId > 0) {
                            _contraAccountVC = ASBD.CSTAccountId;
                        } else {
                            _contraAccountVC = ASBD.ContraAccount.Id;
                        }

                        _contravalue = ASBD.CST;
                        _cc = ASBD.CST * _headerData.ExchangeRate;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, _contraAccountVC, _contravalue, 0, ASBD.LineInfo, 0, _cc, 0);
                }

                // WHT goes in the second amount slot, with the row's own WHTInCC in the last
                // argument. It is not converted here by the exchange rate.
                if (ASBD.WHT != 0) {
                    long _contraAccountWHT = 0;

                    if (ASBD.SHEdCessAccountId > 0) {
                        _contraAccountWHT = ASBD.SHEdCessAccountId;
                    } else {
                        _contraAccountWHT = ASBD.ContraAccount.Id;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _ledgerId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, ASBD.Party.Id, _contraAccountWHT, 0, ASBD.WHT, ASBD.LineInfo, 0, 0, ASBD.WHTInCC);
                }
            }

            // The footer bill discount is posted only when a single invoice is being saved,
            // because _footerData holds one total that cannot be split across several invoices. It
            // uses ledger id 0 and the first row's date, party and contra account.
            if (inVoiceCount == 1) {
                if(_footerData.BillDisc != Decimal.Zero) {
                    decimal _CC = _footerData.BillDisc * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, filterList[0].ContraAccount.Id, Decimal.Zero, _footerData.BillDisc, string.Empty, 0, 0, _CC);
                }               
            }

            // Roundoff is taken on the sum of Net alone. Charges and deductions are not included
            // here, unlike in the pending-balance method. A Net total of 1000.40 rounds to 1000,
            // giving a roundoff of −0.40. A total of 1000.60 rounds to 1001, giving +0.40. Nothing
            // is posted when the sum is already whole.
            decimal _netTotal = Decimal.Round(filterList.Sum(s => s.Net), 0, MidpointRounding.AwayFromZero);

            decimal _roundoff = _netTotal - filterList.Sum(s => s.Net);

            if(_roundoff != Decimal.Zero) {
                long _contraAccountRoundoff = 0;

                // The roundoff account comes from the logged-in session's general settings. When
                // DoNotPostToSaleAccount is 1, the configured sales roundoff account is used.
                // Otherwise the first row's contra account is used.
                GeneralSettingsRoundoffSettingsData roundoffManagementData = LoginUserSession._getGeneralSettingsData;
                if (roundoffManagementData.DoNotPostToSaleAccount == 1) {
                    _contraAccountRoundoff = roundoffManagementData.SalesRoundoffAccount.BaseData.Id;
                } else {
                    _contraAccountRoundoff = filterList[0].ContraAccount.Id;
                }

                decimal _debitValue = Decimal.Zero;
                decimal _creditValue = Decimal.Zero;
                decimal _debitCC = Decimal.Zero;
                decimal _creditCC = Decimal.Zero;

                // A negative roundoff (total rounded down) is posted as its absolute value in the
                // second amount slot. A positive roundoff goes in the first amount slot.
                if (_roundoff < Decimal.Zero) {
                    _debitValue = Math.Abs(_roundoff);
                    _creditCC = Math.Abs(_debitValue * _headerData.ExchangeRate);
                } else {
                    _creditValue = _roundoff;
                    _debitCC = Math.Abs(_creditValue * _headerData.ExchangeRate);
                }

                new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _contraAccountRoundoff, _creditValue, _debitValue, string.Empty, 0, _debitCC, _creditCC);
            }

            // The footer totals only gate this block; the postings themselves come from
            // chargesDeductionsValidList. Ids restart at 1 per charge line and are shared by that
            // line's tax postings and its own amount.
            if (_footerData.Charges != Decimal.Zero || _footerData.Deductions != Decimal.Zero) {

                int _chargesDedID = 0;

                foreach (ChargesDeductionData CDD in chargesDeductionsValidList) {
                    _chargesDedID += 1;

                    // For charge-line taxes, the converted amount passed is the tax amount itself,
                    // without multiplying by the exchange rate.
                    if (CDD.VAT != 0) {
                        long _contraAccountVC = 0;

                        if (CDD.VATAccountId > 0) {
                            _contraAccountVC = CDD.VATAccountId;
                        } else {
                            _contraAccountVC = CDD.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _chargesDedID, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _contraAccountVC, CDD.VAT, Decimal.Zero, CDD.LineInfo, 1, CDD.VAT, Decimal.Zero);
                    }

                    if (CDD.ST != 0) {
                        long _contraAccountSC = 0;

                        if (CDD.STAccountId > 0) {
                            _contraAccountSC = CDD.STAccountId;
                        } else {
                            _contraAccountSC = CDD.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _chargesDedID, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _contraAccountSC, CDD.ST, Decimal.Zero, CDD.LineInfo, 1, CDD.ST, Decimal.Zero);
                    }

                    if (CDD.Cess != 0) {
                        long _contraAccountCC = 0;

                        if (CDD.CessAccountId > 0) {
                            _contraAccountCC = CDD.CessAccountId;
                        } else {
                            _contraAccountCC = CDD.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _chargesDedID, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _contraAccountCC, CDD.Cess, Decimal.Zero, CDD.LineInfo, 1, CDD.Cess, Decimal.Zero);
                    }
                    if (CDD.CST != 0) {

                        long _contraAccountVC = 0;

                        if (CDD.CSTAccountId > 0) {
                            _contraAccountVC = CDD.CSTAccountId;
                        } else {
                            _contraAccountVC = CDD.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _chargesDedID, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _contraAccountVC, CDD.CST, Decimal.Zero, CDD.LineInfo, 1, CDD.CST, Decimal.Zero);
                    }

                    // The charge or deduction line itself is posted after its taxes. Charges go in
                    // the first slot and deductions in the second, each with its own precomputed
                    // converted value.
                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _chargesDedID, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, CDD.Account.Id, CDD.Charges, CDD.Deductions, CDD.LineInfo, 1, CDD.ChargesInCC, CDD.DeductionsInCC);
                }
            }

            // Each payment line is posted in the second amount slot with its AmountInCC. Ids
            // restart at 1, independent of the charge ids above.
            if (_footerData.Payments != Decimal.Zero) {

                int _paymentsID = 0;

                foreach (PaymentsData PD in paymentsValidList) {
                    _paymentsID += 1;

                    new VoucherDataHelper().AddLedgerDataXElement(_xLedger, _menuItemId, _transId, _paymentsID, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, PD.Account.Id, 0, PD.Amount, PD.LineInfo, 2, 0, PD.AmountInCC);
                }
            }

            return _xLedger;
        }

        /// <summary>
        /// Emits stock movements for every body row except service-invoice rows. Each goods row
        /// yields a valued entry for QtyInBase at AssVal. When free quantity is positive, a second
        /// zero-value entry with the same stock id follows. _stockId still advances on skipped
        /// rows, so ids follow row position and may have gaps.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSIForImportSave(List<AccountingSalesBodyData> filterList) {
            XElement _xStockLedger = new XElement("StockLedger");

            int _stockId = 0;

            foreach (AccountingSalesBodyData ASBD in filterList) {
                _stockId += 1;

                if (ASBD.PendingTypeId != Convert.ToInt32(PendingType.ServiceInvoice)) {

                    // EnableRMA only decides whether the row's LineInfo is carried into the stock
                    // entries; otherwise an empty string is passed. The quantities and values are
                    // identical in both branches.
                    if (LoginUserOptions.EnableRMA) {

                        XElement _xStockLedgerItem = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _stockId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                        ASBD.Product.Id, 0, 0, ASBD.QtyInBase, ASBD.AssVal, ASBD.Size.Id, ASBD.Color.Id, _headerData.StorageBin.Id, 0, ASBD.LineInfo, 0);
                        _xStockLedger.Add(_xStockLedgerItem);

                        if (ASBD.FreeQty > Decimal.Zero) {
                            // The free-quantity entry takes the header date, while the main entry
                            // above takes the row's own date.
                            XElement _xStockLedgerItem1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _stockId, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                          ASBD.Product.Id, 0, 0, ASBD.FreeQty, 0, ASBD.Size.Id, ASBD.Color.Id, _headerData.StorageBin.Id, 0, ASBD.LineInfo, 0);
                            _xStockLedger.Add(_xStockLedgerItem1);
                        }

                    } else {
                        XElement _xStockLedgerItem = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _stockId, ASBD.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                        ASBD.Product.Id, 0, 0, ASBD.QtyInBase, ASBD.AssVal, ASBD.Size.Id, ASBD.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        _xStockLedger.Add(_xStockLedgerItem);

                        if (ASBD.FreeQty > Decimal.Zero) {
                            XElement _xStockLedgerItem1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _stockId, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                                          ASBD.Product.Id, 0, 0, ASBD.FreeQty, 0, ASBD.Size.Id, ASBD.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                            _xStockLedger.Add(_xStockLedgerItem1);
                        }

                    }

                }
            }

            return _xStockLedger;
        }

        /// <summary>
        /// Emits one valuation row per body row, including service rows. For goods, only the
        /// difference between the row's AssValPerQty and PAVPQty is valued, multiplied by Qty
        /// rather than QtyInBase. For example, (12.50 − 10.00) × 4 = 10. The converted value is
        /// that amount times the header exchange rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput(List<AccountingSalesBodyData> filterList) {
            XElement _xStockValuation = new XElement("StockValuation");

            int _stockId = 0;

            foreach (AccountingSalesBodyData ASBD in filterList) {
                _stockId += 1;

                if (ASBD.PendingTypeId != Convert.ToInt32(PendingType.ServiceInvoice)) {
                    decimal _avpQty = ASBD.AssValPerQty - ASBD.PAVPQty;

                    decimal _value = _avpQty * ASBD.Qty;

                    XElement _xStockValuationItem = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _stockId, _headerData.DateAsString, _headerData.StorageBin.Id,
                                        ASBD.Product.Id, Decimal.Zero, Decimal.Zero, Decimal.Zero, Decimal.Zero, _value, _value * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    _xStockValuation.Add(_xStockValuationItem);
                } else {
                    // Service-invoice rows instead pass their base quantity and full assessable
                    // value, again converted at the header exchange rate.
                    XElement _xStockValuationItem = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _stockId, _headerData.DateAsString, _headerData.StorageBin.Id,
                                        ASBD.Product.Id, 0, 0, 0, ASBD.QtyInBase, ASBD.AssVal, ASBD.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    _xStockValuation.Add(_xStockValuationItem);
                }
            }

            return _xStockValuation;
        }

        #endregion

    }
}
