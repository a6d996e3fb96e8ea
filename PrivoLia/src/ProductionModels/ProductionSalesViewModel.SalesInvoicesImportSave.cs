/*
 * Turns a filtered list of sales body rows into XML fragments for an imported sales invoice:
 * product lines, a pending balance, pending set-offs, ledger postings and stock ledger rows. Every
 * element is stamped with the shared _menuItemId and _transId and reads header and footer state
 * (_headerData, _footerData), so that state must be filled before any of these methods run. The
 * product builder writes line numbers back onto the rows it is given. The pending-balance builder
 * advances the shared _pendingId counter each time it emits a row. The ledger and stock builders
 * cap how many rows they process by _bodyDataSource.Count rather than by the length of the list
 * passed in.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        /// <summary>
        /// Emits one ProductsData element per row, numbering rows from 1 in list order. An empty
        /// list gives an empty Products element. Location and storage bin come from the header, not
        /// the row. Every row must have non-null Product, ContraAccount, Unit, Agent, Transporter,
        /// Executive, Size and Color, because each is dereferenced for its Id. Free-goods,
        /// warehouse, department and similar dimensions are always written as zero or empty. The
        /// DueDate and Date1 to Date3 attributes take today's local date as yyyy-MM-dd.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<ProductionSalesBodyData> filterList)
        {
            XElement Products = new XElement("Products");
            int rNo = 0;
            foreach (var row in filterList)
            {
                rNo++;
                // Writes the number back so the row carries the same RNo as its XML line; the
                // caller's list is changed by this call.
                row.RNo = rNo;
                // The ServiceTaxRate and ServiceTax attributes are filled from the row's EDMRate
                // and EDM values, not from separately named service-tax fields.
                XElement Product = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", row.PendingId),
                    new XAttribute("ProductId", row.Product.Id),
                    new XAttribute("ContraAccountId", row.ContraAccount.Id),
                    new XAttribute("UnitId", row.Unit.Id),
                    new XAttribute("Qty", row.Qty),
                    new XAttribute("CF", row.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", row.MRP),
                    new XAttribute("MRPAmount", row.MRPAmount),
                    new XAttribute("Rate", row.Rate),
                    new XAttribute("Gross", row.Gross),
                    new XAttribute("DiscRate", row.DiscRate),
                    new XAttribute("Disc", row.Disc),
                    new XAttribute("AddlDiscRate", row.AddlDiscRate),
                    new XAttribute("AddlDisc", row.AddlDisc),
                    new XAttribute("GrossMinusDisc", row.GrossMinusDisc),
                    new XAttribute("AssVal", row.AssVal),
                    new XAttribute("ServiceTaxRate", row.EDMRate),
                    new XAttribute("ServiceTax", row.EDM),
                    new XAttribute("BEDRate", row.BEDRate),
                    new XAttribute("BED", row.BED),
                    new XAttribute("EdCessRate", row.EdCessRate),
                    new XAttribute("EdCess", row.EdCess),
                    new XAttribute("SHEdCessRate", row.SHEdCessRate),
                    new XAttribute("SHEdCess", row.SHEdCess),
                    new XAttribute("CSTRate", row.CSTRate),
                    new XAttribute("CST", row.CST),
                    new XAttribute("VATRate", row.VATRate),
                    new XAttribute("VAT", row.VAT),
                    new XAttribute("Net", row.Net),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", row.Agent.Id),
                    new XAttribute("TransporterId", row.Transporter.Id),
                    new XAttribute("ExecutiveId", row.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", row.LineInfo),
                    new XAttribute("SizeId", row.Size.Id),
                    new XAttribute("ColorId", row.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", row.CustomsDutyRate),
                    new XAttribute("CustomsDuty", row.CustomsDuty),
                    new XAttribute("AddlDutyRate", row.AddlDutyRate),
                    new XAttribute("AddlDuty", row.AddlDuty),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", decimal.Zero),
                    new XAttribute("SDiscRate", decimal.Zero),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)

                    );
                Products.Add(Product);
            }

            return Products;
        }

        /// <summary>
        /// Builds at most one PendingData row holding what remains owed on the bill. filterList
        /// must not be empty, since its first row supplies the bill number and party. Charges,
        /// deductions and receipts are matched by that row's RefBillNo. Example: Nets of 100.40 and
        /// 50.30 with charges 10 and deductions 0.20 give a bill of 160.50. That rounds away from
        /// zero to 161, and with receipts of 61 the pending value is 100.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultiple(List<ProductionSalesBodyData> filterList)
        {
            XElement Pendings = new XElement("Pending");

            decimal chargesTotal = 0;
            decimal deductionsTotal = 0;
            decimal receiptsTotal = 0;
            decimal _pendingValue = 0;

            // Only charge and deduction lines tied to a real account (Id above zero) and to this
            // bill's reference are counted.
            List<ChargesDeductionData> chargesData = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id>0).ToList();
            if (chargesData != null && chargesData.Count > 0)
            {
                chargesTotal = chargesData.Sum(x => x.Charges);
                deductionsTotal = chargesData.Sum(x => x.Deductions);

            }

            // Receipts are filtered the same way, by bill reference and a positive account Id.
            List<PaymentsData> paymentsData = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id>0).ToList();
            if (paymentsData != null && paymentsData.Count > 0)
            {
                receiptsTotal = paymentsData.Sum(x => x.Amount);
            }

            decimal _bill = 0;
            _bill = filterList.Sum(x => x.Net) + chargesTotal - deductionsTotal;
            decimal _net = decimal.Round(_bill, 0, MidpointRounding.AwayFromZero);
            decimal _rOff = _net - _bill;
            _pendingValue = _net - receiptsTotal;

            // Looks up the party's master record; parties of type DirectorsAC or Buyers never get
            // a pending row.
            PrivoLia.CommonMstData _data = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Party.Id.ToString());
            if (!_data.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DirectorsAC)) && !_data.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Buyers)))
            {
                // The footer balance, not the computed _pendingValue, decides whether a row is
                // emitted and which type it gets. A positive balance gives a receipt type and a
                // negative balance gives a payment type. A zero balance emits nothing, even if
                // _pendingValue is nonzero.
                if (_footerData.Balance != 0)
                {
                    int _pendingTypeId = 0;
                    if (_footerData.Balance > 0)
                    {
                        _pendingTypeId = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesInvoice_Receipt);
                    }
                    else
                    {
                        _pendingTypeId = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesInvoice_Payment);

                    }
                    // Each emitted row takes the next value of the shared counter, so every call
                    // that emits a row moves _pendingId forward by one.
                    _pendingId = _pendingId + 1;
                    XElement Pending = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", _pendingTypeId),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", filterList[0].Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(_pendingValue)),
                        new XAttribute("PendingToBranchId", 0)
                        );
                    Pendings.Add(Pending);
                }
            }


            return Pendings;
        }
        /// <summary>
        /// Emits a set-off line for each row that references a pending type and has a positive base
        /// quantity. The set-off value is that quantity, not an amount. RNo counts only the emitted
        /// lines: for rows with types 0, 3, 3 and positive quantities, the second and third rows
        /// get RNo 1 and 2.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<ProductionSalesBodyData> filterList)
        {
            XElement PendingSetoffs = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var row in filterList)
            {
                if (row.PendingTypeId > 0 && row.QtyInBase > 0)
                {
                    rNo++;
                    XElement PendingSetoff = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", row.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingSetoffValue", row.QtyInBase)
                        );
                    PendingSetoffs.Add(PendingSetoff);

                }
            }

            return PendingSetoffs;

        }

        /// <summary>
        /// Builds ledger postings for each row, followed by one round-off line. Postings are made
        /// only when the EnableAT login option is off, or when it is on and this view model's isAT
        /// flag is set. Otherwise the Ledger element is returned empty. Converted (CC) amounts are
        /// each value multiplied by the header exchange rate.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSIImportSave(List<ProductionSalesBodyData> filterList)
        {
            XElement Ledgers = new XElement("Ledger");
            int rNo = 0;
            bool isPosted = false;
            if (!TalleTor.Constants.LoginUserOptions.EnableAT)
            {
                isPosted = true;
            }
            else
            {
                if (this.isAT)
                {
                    isPosted = true;
                }
            }
            if (isPosted)
            {
                foreach (var row in filterList)
                {
                    // Rows are processed only while the counter is below _bodyDataSource.Count
                    // minus one. Once that limit is reached, every remaining row is skipped.
                    // Example: if _bodyDataSource holds 4 rows, at most the first 3 rows of
                    // filterList are posted, whatever the length of filterList.
                    if (rNo < _bodyDataSource.Count - 1)
                    {
                        rNo++;
                        //Add Sales
                        if (row.AssVal != 0)
                        {
                            // The assessable value goes to the row's contra account in the first
                            // amount slot, with its converted value in the matching CC slot.
                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, row.ContraAccount.Id, row.AssVal, 0, row.LineInfo, 0, row.AssValInCC, 0);
                        }

                        //Add Bill Discount
                        if (_footerData.BillDisc != 0 && rNo == 1)
                        {
                            // The bill discount is a footer total, so it is posted only once, on
                            // row 1. It goes to that row's contra account and uses the second
                            // amount slot, opposite to the sales and tax postings.
                            decimal _billDiscCC = _footerData.BillDisc * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, row.ContraAccount.Id, 0, _footerData.BillDisc, row.LineInfo, 0, 0, _billDiscCC);
                        }

                        //Add Customs Duty
                        if (row.CustomsDuty != 0)
                        {
                            // Each duty or tax posts to its own account when the row sets one (Id
                            // above zero), and otherwise falls back to the row's contra account.
                            // BED, EdCess, SHEdCess and AddlDuty below follow the same pattern.
                            long _customsDutyAccountId = 0;
                            if (row.CustomsDutyAccountId > 0)
                            {
                                _customsDutyAccountId = row.CustomsDutyAccountId;
                            }
                            else
                            {
                                _customsDutyAccountId = row.ContraAccount.Id;
                            }

                            decimal _customsDutyCC = row.CustomsDuty * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, _customsDutyAccountId, row.CustomsDuty, 0, row.LineInfo, 0, _customsDutyCC, 0);
                        }

                        //Add BED
                        if (row.BED != 0)
                        {
                            // BED uses the same account fallback and conversion as customs duty.
                            long _BEDAccountId = 0;
                            if (row.BEDAccountId > 0)
                            {
                                _BEDAccountId = row.BEDAccountId;
                            }
                            else
                            {
                                _BEDAccountId = row.ContraAccount.Id;
                            }

                            decimal _BEDCC = row.BED * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, _BEDAccountId, row.BED, 0, row.LineInfo, 0, _BEDCC, 0);
                        }

                        //Add EDCess
                        if (row.EdCess != 0)
                        {
                            // EdCess uses the same account fallback and conversion.
                            long _edCessAccountId = 0;
                            if (row.EdCessAccountId > 0)
                            {
                                _edCessAccountId = row.EdCessAccountId;
                            }
                            else
                            {
                                _edCessAccountId = row.ContraAccount.Id;
                            }

                            decimal _edCessCC = row.EdCess * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, _edCessAccountId, row.EdCess, 0, row.LineInfo, 0, _edCessCC, 0);
                        }

                        //Add SHEDCess
                        if (row.SHEdCess != 0)
                        {
                            // SHEdCess uses the same account fallback and conversion.
                            long _SHEDCessAccountId = 0;
                            if (row.SHEdCessAccountId > 0)
                            {
                                _SHEDCessAccountId = row.SHEdCessAccountId;
                            }
                            else
                            {
                                _SHEDCessAccountId = row.ContraAccount.Id;
                            }

                            decimal _SHEDCessCC = row.SHEdCess * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, _SHEDCessAccountId, row.SHEdCess, 0, row.LineInfo, 0, _SHEDCessCC, 0);
                        }

                        //Add AddlDuty
                        if (row.AddlDuty != 0)
                        {
                            // AddlDuty uses the same account fallback and conversion.
                            long _addlDutyAccountId = 0;
                            if (row.AddlDutyAccountId > 0)
                            {
                                _addlDutyAccountId = row.AddlDutyAccountId;
                            }
                            else
                            {
                                _addlDutyAccountId = row.ContraAccount.Id;
                            }

                            decimal _addlDutyCC = row.AddlDuty * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, _addlDutyAccountId, row.AddlDuty, 0, row.LineInfo, 0, _addlDutyCC, 0);
                        }

                        //Add VAT/CST
                        if (row.VAT != 0 || row.CST != 0)
                        {
                            decimal _salCC = 0;
                            decimal _vatOrCstValue = 0;
                            long _linkMstId = 0;
                            // VAT takes precedence: when a row has both VAT and CST, only the VAT
                            // is posted and the CST is not.
                            if (row.VAT != 0)
                            {
                                if (row.VATAccountId > 0)
                                {
                                    _linkMstId = row.VATAccountId;
                                }
                                else
                                {
                                    _linkMstId = row.ContraAccount.Id;
                                }
                                _vatOrCstValue = row.VAT;
                                _salCC = row.VAT * _headerData.ExchangeRate;
                            }
                            else
                            {
                                if (row.CSTAccountId > 0)
                                {
                                    _linkMstId = row.CSTAccountId;
                                }
                                else
                                {
                                    _linkMstId = row.ContraAccount.Id;
                                }
                                _vatOrCstValue = row.CST;
                                _salCC = row.CST * _headerData.ExchangeRate;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                row.Party.Id, _linkMstId, _vatOrCstValue, 0, row.LineInfo, 0, _salCC, 0);
                        }
                    }
                }

                //Round Off
                decimal _bill = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
                // Round-off is the rounded total minus the raw total across the whole list,
                // including rows skipped by the cap above. Example: Nets summing to 150.70 round
                // to 151, giving +0.30, which goes to the first amount slot. A sum of 150.30
                // rounds to 150, giving -0.30, whose absolute value goes to the second slot.
                decimal _round = _bill - filterList.Sum(x => x.Net);

                if (_round != 0)
                {
                    long _roundOffAccountId = 0;
                    // When the general setting DoNotPostToSaleAccount is 1, round-off goes to the
                    // configured sales round-off account. Otherwise it goes to the first row's
                    // contra account.
                    PrivoLia.GeneralSettingsRoundoffSettingsData _roundoffSettings = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
                    if (_roundoffSettings.DoNotPostToSaleAccount == 1)
                    {
                        _roundOffAccountId = _roundoffSettings.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        _roundOffAccountId = filterList[0].ContraAccount.Id;
                    }

                    decimal _debitAmount = 0;
                    decimal _creditAmount = 0;
                    decimal _roundCC = 0;
                    decimal _roundValue = 0;

                    // Only one side is filled, chosen by the sign; both converted values are kept
                    // non-negative with Math.Abs.
                    if (_round < 0)
                    {
                        _debitAmount = Math.Abs(_round);
                        _roundCC = Math.Abs(_debitAmount * _headerData.ExchangeRate);
                    }
                    else
                    {
                        _creditAmount = _round;
                        _roundValue = Math.Abs(_creditAmount * _headerData.ExchangeRate);
                    }
                    // The round-off line uses RNo 0 and empty line info, with the first row's date
                    // and party.
                    new VoucherDataHelper().AddLedgerDataXElement(Ledgers, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id,
                                        filterList[0].Party.Id, _roundOffAccountId, _creditAmount, _debitAmount, string.Empty, 0, _roundValue, _roundCC);


                }
            }
            return Ledgers;
        }

        /// <summary>
        /// Emits a stock ledger entry per row, capped by _bodyDataSource.Count minus one like the
        /// ledger builder. The base quantity and gross amount are passed with the header branch,
        /// location and storage bin. Warehouse is always zero.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSIForImportSave(List<ProductionSalesBodyData> filterList)
        {
            XElement StockLedgers = new XElement("StockLedger");
            int rNo = 0;
            foreach (var row in filterList)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // Rows of the SalesReturn_Return pending type are left out of stock. They
                    // still use up a line number, so the emitted RNo values can have gaps.
                    if (!(row.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesReturn_Return)))
                    {
                        XElement stockLedger = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, row.DateAsyyyyMMdd, _headerData.Branch.Id,
                            _headerData.Location.Id, row.Product.Id, 0, 0, row.QtyInBase, row.Gross,
                            row.Grade.Id, row.Color.Id, _headerData.StorageBin.Id, 0,string.Empty, 0);
                        StockLedgers.Add(stockLedger);
                    }
                }
            }
            return StockLedgers;
        }                
    }
}
