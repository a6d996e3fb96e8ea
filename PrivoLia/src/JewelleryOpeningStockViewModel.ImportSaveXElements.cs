/*
 * Builds the XML fragments used to save one imported jewellery opening-stock bill: product rows,
 * pending set-offs, an opening pending balance, ledger postings, stock-ledger records and
 * stock-valuation records. Each public method takes the same list of body rows and returns a root
 * XElement whose children carry the shared _menuItemId and _transId. Most methods read bill-level
 * values (RefBillNo, party, date, contra account) from filterList[0], so they expect a non-empty
 * list of rows from one bill. GetProductsDataXElementRowWiseForImportSave writes RNo back onto
 * each row, and the stock-valuation method reads that RNo, so products must be built first. The
 * pending-balance and ledger methods compute the bill net the same way and round it through one
 * shared helper.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Constants = TalleTor.Constants;

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {

        /// <summary>
        /// Emits one ProductsData element per row, in list order. Many generic attribute names
        /// carry jewellery values here: FreeQty holds StoneCarat, MRP holds RawWeight, Rate holds
        /// Gold, AddlDiscRate holds WastagePercentage, BEDRate holds MakingCharges, and so on. An
        /// empty list yields an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xeProducts = new XElement("Products");
            int RNo = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                // The row number is stored on the row object itself, so the caller's list is
                // changed. GetStockValuationDataXElementRowWiseForInputForImportSave later reads
                // data.RNo, so rows numbered here come out as 1, 2, 3… in that method as well.
                RNo++;
                data.RNo = RNo;
                decimal cessValue = 0;
                decimal cessRate = 0;
                // Rows whose tax type is inclusive or exclusive take CessRate/Cess. Every other
                // tax type takes EdCessRate/EdCess. Either pair lands in the same
                // EdCessRate/EdCess attributes.
                if (data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.TaxInclusive)) || data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.TaxExclusive)))
                {
                    cessRate = data.CessRate;
                    cessValue = data.Cess;
                }
                else
                {
                    cessRate = data.EdCessRate;
                    cessValue = data.EdCess;
                }
                // The row's Product, ContraAccount, Unit, Executive, StorageBin, Size, Color and
                // Rack are all dereferenced for their Id, so a null on any of them throws a
                // NullReferenceException. DueDate uses the current date and time, while Date3 uses
                // only today's date formatted as yyyy-MM-dd.
                XElement xeProductsData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", data.RNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("ContraAccountId", data.ContraAccount.Id),
                    new XAttribute("UnitId", data.Unit.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("CF", data.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", data.StoneCarat),
                    new XAttribute("FreeCF", data.StoneCF),
                    new XAttribute("MRP", data.RawWeight),
                    new XAttribute("MRPAmount", data.GrossWeight),
                    new XAttribute("Rate", data.Gold),
                    new XAttribute("Gross", data.GoldAmount),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", data.WastagePercentage),
                    new XAttribute("AddlDisc", data.WastageGrams),
                    new XAttribute("GrossMinusDisc", data.WastageAmount),
                    new XAttribute("AssVal", data.AssVal),
                    new XAttribute("ServiceTaxRate", data.STRate),
                    new XAttribute("ServiceTax", data.ST),
                    new XAttribute("BEDRate", data.MakingCharges),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", cessRate),
                    new XAttribute("EdCess", cessValue),
                    new XAttribute("SHEdCessRate", data.StonesCharges),
                    new XAttribute("SHEdCess", data.StonesWeight),
                    new XAttribute("CSTRate", data.CSTRate),
                    new XAttribute("CST", data.CST),
                    new XAttribute("VATRate", data.VATRate),
                    new XAttribute("VAT", data.VAT),
                    new XAttribute("Net", data.Net),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", data.ManualBarcode),
                    new XAttribute("CostCentreId", data.IsUnique),
                    new XAttribute("BinId", data.StorageBin.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LocationId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("SizeId", data.Size.Id),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("DueDate", DateTime.Now),
                    new XAttribute("Narration1", data.Narration1),
                    new XAttribute("Narration2", data.PartNo2),
                    new XAttribute("Narration3", data.ConsignmentNo),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", data.Narration5),
                    new XAttribute("Date1", data.ExpiryDate),
                    new XAttribute("Date2", data.DeliveryDate),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", data.GrossPlusWstWeight),
                    new XAttribute("CustomsDuty", data.TotalWeight),
                    new XAttribute("AddlDutyRate", data.GivenPercentage),
                    new XAttribute("AddlDuty", data.TotalAmount),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", data.AmountPlusWastageAmount),
                    new XAttribute("SDiscRate", data.ActualWeight),
                    new XAttribute("RackId", data.Rack.Id),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                   );
                xeProducts.Add(xeProductsData);
            }
            return xeProducts;
        }

        /// <summary>
        /// Only rows with a positive PendingId and a positive QtyInBase produce a set-off record,
        /// each valued at QtyInBase. RNo counts emitted records only: if rows 1 and 3 qualify, they
        /// get RNo 1 and 2. If no row qualifies, an empty PendingSetoff element is returned.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xePendingSetOff = new XElement("PendingSetoff");
            int RNo = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                if (data.PendingId > 0 && data.QtyInBase > 0)
                {
                    RNo++;
                    XElement xePendingSetoffData = new XElement("PendingSetoffData",
                            new XAttribute("PendingId", data.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", RNo),
                            new XAttribute("PendingSetoffValue", data.QtyInBase)
                        );
                    xePendingSetOff.Add(xePendingSetoffData);
                }
            }

            return xePendingSetOff;
        }
        /// <summary>
        /// Produces at most one opening pending record, holding the bill's unpaid balance. Example:
        /// rows Net total 1000.40, matching charges 50, deductions 10, row-wise disc option off,
        /// BillDisc 20 gives 1020.40. Nearest Rupee rounds that to 1020, and payments of 500 leave
        /// a balance of 520. Reading filterList[0] means an empty list throws.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xePending = new XElement("Pending");
            decimal ExtraCharges = 0, ExtraDeductions = 0, PaymentsDone = 0, BalanceAmount = 0;
            // Charges and deductions from the shared grid count only when their RefBillNo matches
            // this bill and an account is chosen (Id > 0). When nothing matches, ExtraCharges and
            // ExtraDeductions stay 0.
            var addLessInfoFilter = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (addLessInfoFilter != null && addLessInfoFilter.Count > 0)
            {
                ExtraCharges = addLessInfoFilter.Sum(x => x.Charges);
                ExtraDeductions = addLessInfoFilter.Sum(x => x.Deductions);
            }
            // Payments are matched by the same two rules. With no match, PaymentsDone is 0 and the
            // whole rounded net becomes the balance.
            var paymentsInfoFiltered = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsInfoFiltered != null && paymentsInfoFiltered.Count > 0)
            {
                PaymentsDone = paymentsInfoFiltered.Sum(x => x.Amount);
            }

            decimal NetAfterChargesAndDeduction = 0;
            // When the row-wise bill discount option is on, BillDisc is not subtracted here. The
            // ledger method repeats this exact choice, so both must change together.
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                NetAfterChargesAndDeduction = filterList.Sum(x => x.Net) + ExtraCharges - ExtraDeductions;
            else
                NetAfterChargesAndDeduction = filterList.Sum(x => x.Net) + ExtraCharges - ExtraDeductions - _footerData.BillDisc;
            decimal NetInSummary = RoundOffCalculationForRoundOffTypeForImport(NetAfterChargesAndDeduction);
            decimal RoundOff = NetInSummary - NetAfterChargesAndDeduction;
            BalanceAmount = NetInSummary - PaymentsDone;
            // Parties of type Agent, Employee or Liability get no pending record, and the Pending
            // element is returned empty.
            if (!filterList[0].Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Agent))
                && !filterList[0].Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employee))
                && !filterList[0].Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Liability)))
            {
                // _pendingId is a field that persists across calls, so each emitted record takes
                // the next id after the last one issued.
                _pendingId++;
                // PendingValue is the absolute balance, so an overpayment (for example -30) is
                // written as 30.
                XElement xePendingData = new XElement("PendingData",
                new XAttribute("PendingId", _pendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.OpeningPending)),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", filterList[0].Party.Id),
                new XAttribute("PendingItemId", 0),
                new XAttribute("PendingValue", Math.Abs(BalanceAmount)),
                new XAttribute("PendingToBranchId", 0)
                );
                xePending.Add(xePendingData);
            }

            return xePending;
        }
        /// <summary>
        /// Chooses rounding by an exact, case-sensitive match on the round-off type name; any other
        /// name falls back to Nearest Rupee. For 1020.50: Nearest gives 1021, Next gives 1021,
        /// Lowest gives 1020, None gives 1020.50. For -10.5: Nearest gives -11 (away from zero),
        /// Next gives -10, Lowest gives -11.
        /// </summary>
        private decimal RoundOffCalculationForRoundOffTypeForImport(decimal netAfterChargesAndDeduction)
        {
            decimal Net = 0;
            if (_footerData.RoundoffType.Name == "Nearest Rupee")
            {
                Net = Math.Round(netAfterChargesAndDeduction, 0, MidpointRounding.AwayFromZero);
            }
            else if (_footerData.RoundoffType.Name == "Nearest Next Rupee")
            {
                Net = Math.Ceiling(netAfterChargesAndDeduction);
            }
            else if (_footerData.RoundoffType.Name == "Lowest Rupee")
            {
                Net = Math.Floor(netAfterChargesAndDeduction);
            }
            else if (_footerData.RoundoffType.Name == "None")
            {
                Net = netAfterChargesAndDeduction;
            }
            else
                Net = Math.Round(netAfterChargesAndDeduction, 0, MidpointRounding.AwayFromZero);
            return Net;
        }

        /// <summary>
        /// Builds all ledger postings for the bill. First come per-row postings for purchase
        /// amount, service tax and VAT-or-CST. Then come bill discount, round-off,
        /// charges/deductions with their taxes, and payments. Each amount is passed together with
        /// its value multiplied by _headerData.ExchangeRate.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<JewelleryOpeningStockBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<TransactionsModel.PaymentsData> paymentsValidList)
        {
            XElement xeLedger = new XElement("Ledger");

            int RNo = 0;
            VoucherDataHelper vdHelper = new VoucherDataHelper();
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                RNo++;
                // A row with a zero TotalAmount skips its purchase posting, but RNo was already
                // incremented, so later rows keep their list position as row number.
                if (data.TotalAmount != 0)
                {
                    //Purchase On Account
                    vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo, data.DateAsString, this._headerData.Branch.Id, data.Party.Id, data.ContraAccount.Id, 0, data.TotalAmount, data.LineInfo, 0, 0, data.TotalAmount * this._headerData.ExchangeRate);
                }
                if (data.ST != 0)
                {
                    //Service Tax Account
                    long ContraAccount = 0;
                    // Service tax posts to the row's own tax account when one is set, otherwise to
                    // the row's contra account.
                    if (data.STAccountId > 0)
                    {
                        ContraAccount = data.STAccountId;
                    }
                    else
                    {
                        ContraAccount = data.ContraAccount.Id;
                    }
                    decimal PaymentAmountInCC = data.ST * this._headerData.ExchangeRate;
                    vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo, data.DateAsString, this._headerData.Branch.Id, data.Party.Id, ContraAccount, 0, data.ST, data.LineInfo, 0, 0, PaymentAmountInCC);
                }
                if (data.VAT != 0 || data.CST != 0)
                {
                    decimal vatOrCSTAmount = 0, vatOrCSTAmountInCC = 0;
                    long ContraAccount = 0;
                    // If both VAT and CST are non-zero, only VAT is posted for the row. Either tax
                    // falls back to the row contra account when its own account id is not
                    // positive.
                    if (data.VAT != 0)
                    {
                        if (data.VATAccountId > 0)
                        {
                            ContraAccount = data.VATAccountId;
                        }
                        else
                        {
                            ContraAccount = data.ContraAccount.Id;
                        }
                        vatOrCSTAmount = data.VAT;
                        vatOrCSTAmountInCC = data.VAT * this._headerData.ExchangeRate;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                        {
                            ContraAccount = data.CSTAccountId;
                        }
                        else
                        {
                            ContraAccount = data.ContraAccount.Id;
                        }
                        vatOrCSTAmount = data.CST;
                        vatOrCSTAmountInCC = data.CST * this._headerData.ExchangeRate;
                    }
                    vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo,
                        data.DateAsString, this._headerData.Branch.Id, data.Party.Id, ContraAccount, 0, vatOrCSTAmount, data.LineInfo, 0, 0, vatOrCSTAmountInCC);
                }
            }
            // The bill discount is passed in the argument slots the round-off step fills with
            // debit values (amount and converted amount). It uses RNo as left by the loop, which
            // equals the row count, and takes date, party and contra account from filterList[0].
            if (_footerData.BillDisc != 0)
            {
                //Post Discount to ledger
                decimal BillDiscInCC = _footerData.BillDisc * this._headerData.ExchangeRate;
                vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo,
                    filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, filterList[0].ContraAccount.Id, _footerData.BillDisc, 0, string.Empty, 0, BillDiscInCC, 0);
            }
            // This repeats the net calculation of GetPendingBalanceDataXElementForImportSave, so
            // the round-off posted here matches the balance recorded there.
            decimal ExtraCharges = 0, ExtraDeductions = 0, PaymentsDone = 0, BalanceAmount = 0;
            var addLessInfoFilter = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (addLessInfoFilter != null && addLessInfoFilter.Count > 0)
            {
                ExtraCharges = addLessInfoFilter.Sum(x => x.Charges);
                ExtraDeductions = addLessInfoFilter.Sum(x => x.Deductions);
            }
            var paymentsInfoFiltered = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsInfoFiltered != null && paymentsInfoFiltered.Count > 0)
            {
                PaymentsDone = paymentsInfoFiltered.Sum(x => x.Amount);
            }
            decimal NetAfterChargesAndDeduction = 0;
            // This first assignment is always replaced by one of the two branches below.
            NetAfterChargesAndDeduction = filterList.Sum(x => x.Net) + ExtraCharges - ExtraDeductions;
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                NetAfterChargesAndDeduction = filterList.Sum(x => x.Net) + ExtraCharges - ExtraDeductions;
            else
                NetAfterChargesAndDeduction = filterList.Sum(x => x.Net) + ExtraCharges - ExtraDeductions - _footerData.BillDisc;

            // RoundOff is the rounded net minus the raw net. For example, 1020.40 rounded to 1020
            // gives -0.40, and 1020.60 rounded to 1021 gives 0.40.
            decimal NetInSummary = RoundOffCalculationForRoundOffTypeForImport(NetAfterChargesAndDeduction);
            decimal RoundOff = NetInSummary - NetAfterChargesAndDeduction;
            BalanceAmount = NetInSummary - PaymentsDone;

            // Post RoundOff
            if (RoundOff != 0)
            {
                // The round-off account comes from the purchase round-off setting when
                // DoNotPostToPurchaseAccount is 1, otherwise from the first row's contra account.
                // The choice is stored on _headerData.RoundoffAccount.
                PrivoLia.GeneralSettingsRoundoffSettingsData data = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;

                if (data.DoNotPostToPurchaseAccount == 1)
                {
                    this._headerData.RoundoffAccount = data.PurchaseRoundoffAccount.BaseData;
                }
                else
                    this._headerData.RoundoffAccount = filterList[0].ContraAccount;
                decimal RoundoffDebit = 0, RoundoffCredit = 0;
                decimal RoundoffDebitInCC = 0, RoundoffCreditInCC = 0;
                // A negative round-off goes to the debit slot as its absolute value (-0.40 becomes
                // a 0.40 debit), and a positive one goes to the credit slot. Round-off lines use
                // RNo 0.
                if (RoundOff < 0)
                {
                    RoundoffDebit = Math.Abs(RoundOff);
                    RoundoffDebitInCC = Math.Abs(RoundoffDebit * this._headerData.ExchangeRate);
                }
                else
                {
                    RoundoffCredit = RoundOff;
                    RoundoffCreditInCC = Math.Abs(RoundoffCredit * this._headerData.ExchangeRate);
                }
                vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, 0, filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, this._headerData.RoundoffAccount.Id, RoundoffDebit, RoundoffCredit, string.Empty, 0, RoundoffDebitInCC, RoundoffCreditInCC);
            }

            // Post Extra Charges and Extra Deductions
            if (((_footerData.Charges != 0) || (_footerData.Deductions != 0)))
            {
                RNo = 0;
                foreach (ChargesDeductionData data in chargesDeductionsValidList)
                {
                    RNo++;

                    // Each tax on a charge line posts to its own tax account when set, otherwise
                    // to the charge line's account. VAT, ST and CST are checked independently, so
                    // one line can produce up to three tax postings.
                    if (data.VAT != 0)
                    {
                        //VAT Account
                        long ContraAccount = 0;
                        if (data.VATAccountId > 0)
                        {
                            ContraAccount = data.VATAccountId;
                        }
                        else
                        {
                            ContraAccount = data.Account.Id;
                        }

                        vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo, filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, ContraAccount, 0, data.VAT, data.LineInfo, 1, 0, data.VAT * this._headerData.ExchangeRate);
                    }
                    if (data.ST != 0)
                    {
                        //Service Tax Account
                        long ContraAccount = 0;
                        if (data.STAccountId > 0)
                        {
                            ContraAccount = data.STAccountId;
                        }
                        else
                        {
                            ContraAccount = data.Account.Id;
                        }
                        vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo, filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, ContraAccount, 0, data.ST, data.LineInfo, 1, 0, data.ST * this._headerData.ExchangeRate);
                    }
                    if (data.CST != 0)
                    {
                        //CST Account
                        long ContraAccount = 0;
                        if (data.CSTAccountId > 0)
                        {
                            ContraAccount = data.CSTAccountId;
                        }
                        else
                        {
                            ContraAccount = data.Account.Id;
                        }
                        vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo, filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, ContraAccount, 0, data.CST, data.LineInfo, 1, 0, data.CST * this._headerData.ExchangeRate);

                    }
                    // The charge line itself passes Deductions in the debit slot and Charges in
                    // the credit slot. It uses the line's precomputed DeductionsInCC/ChargesInCC
                    // instead of multiplying by the exchange rate.
                    vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, RNo, filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, data.Account.Id, data.Deductions, data.Charges, data.LineInfo, 1, data.DeductionsInCC, data.ChargesInCC);

                }
            }
            // Each payment posts its amount in the debit slot with the line's AmountInCC, numbered
            // from 1 with the value 2 after LineInfo.
            if (_footerData.Payments != 0)
            {
                int j = 0;
                foreach (TransactionsModel.PaymentsData data in paymentsValidList)
                {
                    j++;
                    vdHelper.AddLedgerDataXElement(xeLedger, this._menuItemId, this._transId, j, filterList[0].DateAsString, this._headerData.Branch.Id, filterList[0].Party.Id, data.Account.Id, data.Amount, 0, data.LineInfo, 2, data.AmountInCC, 0);
                }
            }
            return xeLedger;
        }
        /// <summary>
        /// Emits one stock-ledger record per row, quantity in base units and value TotalAmount.
        /// Location and storage bin come from the header rather than the row, and batch and unit
        /// are passed as 0. RNo is counted locally, so it matches data.RNo only when the same list
        /// was numbered by the products method.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement stockLegder = new XElement("StockLedger");

            int RNo = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                RNo++;
                VoucherDataHelper vdHelper = new VoucherDataHelper();
                XElement xeStockLedgerRecord = vdHelper.GetStockLedgerDataXElement(_menuItemId,
                    _transId,
                    RNo,
                    data.DateAsString,
                    _headerData.Branch.Id,
                    _headerData.Location.Id,
                    data.Product.Id,
                    data.QtyInBase,
                    data.TotalAmount,
                    decimal.Zero,
                    decimal.Zero,
                    data.Size.Id,
                    data.Color.Id,
                    _headerData.StorageBin.Id,
                    0, //Batch Id
                    string.Empty,
                    0//Unit Id
                    );
                stockLegder.Add(xeStockLedgerRecord);
            }
            return stockLegder;
        }
        /// <summary>
        /// Emits one valuation record per row, passing data.RNo rather than a local counter, so
        /// GetProductsDataXElementRowWiseForImportSave must run first on the same list. The value
        /// is TotalAmount, with its exchange-rate conversion and the header's currency and rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<JewelleryOpeningStockBodyData> filterList)
        {
            XElement xeStockValuations = new XElement("StockValuation");
            int RNo = 0;
            foreach (JewelleryOpeningStockBodyData data in filterList)
            {
                RNo++;
                VoucherDataHelper vdHelper = new VoucherDataHelper();
                XElement xeStockValuation = vdHelper.GetStockValuationDataXElement(this._menuItemId, this._transId, data.RNo, data.DateAsString, this._headerData.StorageBin.Id, data.Product.Id, data.QtyInBase, data.TotalAmount, data.TotalAmount * this._headerData.ExchangeRate, 0, 0, 0, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                xeStockValuations.Add(xeStockValuation);
            }
            return xeStockValuations;
        }
    }
}
