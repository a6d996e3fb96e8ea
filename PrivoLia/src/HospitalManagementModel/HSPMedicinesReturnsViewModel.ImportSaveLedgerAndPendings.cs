/*
 * Turns a list of medicine-return rows into the XML fragments saved for an import. It builds
 * per-row ledger postings with a closing round-off entry, per-row accepted and rejected
 * quantities, and a header built from one row plus the shared _headerData. A last method copies
 * header fields back from a pending document's XML. Rows are numbered from 1 in list order, so
 * ledger and accepted/rejected elements built from the same list line up by row number. The ledger
 * method can set _headerData.RoundoffAccount, which the header method emits, so calling the ledger
 * method first makes the header carry that account.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Each row yields up to six postings tagged with the row's number, date and party. The
        /// assessable value goes to the row's contra account, then come service tax, cess, ed cess,
        /// SHE cess and one VAT-or-CST entry. Each tax goes to its own account id when that id is
        /// positive, else to the contra account. Zero amounts are skipped. Going by the round-off
        /// call below, each posting puts its amount in the debit slot with credit 0, and the last
        /// argument is the converted amount.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForImportSave(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement LedgerXElement = new XElement("Ledger");
            // The row number is incremented for every row, so a row whose amounts are all zero
            // still uses up a number and the numbering stays aligned with the accepted/rejected
            // element.
            int transCount = 0;
            foreach (HSPMedicinesReturnsNewBodyData data in filterList)
            {
                transCount = transCount + 1;
                // Uses the row's precomputed AssValInCC rather than multiplying by the exchange
                // rate as the tax postings below do.
                if (data.AssVal != 0)
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, transCount, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, data.ContraAccount.Id, 0, data.AssVal, data.LineInfo, 0, 0, data.AssValInCC);
                if (data.ST != 0)
                {
                    long AccountId = 0;
                    if (data.STAccountId > 0)
                        AccountId = data.STAccountId;
                    else
                        AccountId = data.ContraAccount.Id;

                    // Converted with the header's single exchange rate; for example, ST 18 at rate
                    // 1.5 gives 27.
                    decimal STInCC = data.ST * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, transCount, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, AccountId, 0, data.ST, data.LineInfo, 0, 0, STInCC);
                }

                if (data.Cess != 0)
                {
                    long AccountId = 0;
                    if (data.CessAccountId > 0)
                        AccountId = data.CessAccountId;
                    else
                        AccountId = data.ContraAccount.Id;

                    decimal CessInCC = data.Cess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, transCount, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, AccountId, 0, data.Cess, data.LineInfo, 0, 0, CessInCC);
                }

                if (data.EdCess != 0)
                {
                    long AccountId = 0;
                    if (data.EdCessAccountId > 0)
                        AccountId = data.EdCessAccountId;
                    else
                        AccountId = data.ContraAccount.Id;

                    decimal EdCessInCC = data.EdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, transCount, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, AccountId, 0, data.EdCess, data.LineInfo, 0, 0, EdCessInCC);
                }

                if (data.SHEdCess != 0)
                {
                    long AccountId = 0;
                    if (data.SHEdCessAccountId > 0)
                        AccountId = data.SHEdCessAccountId;
                    else
                        AccountId = data.ContraAccount.Id;

                    decimal SHEdCessInCC = data.SHEdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, transCount, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, AccountId, 0, data.SHEdCess, data.LineInfo, 0, 0, SHEdCessInCC);
                }

                // VAT takes precedence. When both VAT and CST are non-zero only VAT is posted, so
                // this block adds at most one entry per row.
                if (data.VAT != 0 || data.CST != 0)
                {
                    decimal Taxvalue = 0;
                    decimal TaxvalueNativeAmt = 0;
                    long taxAcc = 0;
                    if (data.VAT != 0)
                    {
                        if (data.VATAccountId > 0)
                            taxAcc = data.VATAccountId;
                        else
                            taxAcc = data.ContraAccount.Id;

                        Taxvalue = data.VAT;
                        TaxvalueNativeAmt = data.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                            taxAcc = data.CSTAccountId;
                        else
                            taxAcc = data.ContraAccount.Id;

                        Taxvalue = data.CST;
                        TaxvalueNativeAmt = data.CST * _headerData.ExchangeRate;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, transCount, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, taxAcc, 0, Taxvalue, data.LineInfo, 0, 0, TaxvalueNativeAmt);
                }
            }
            //RoundOff calculating.
            decimal DtTotAmt = Math.Round(filterList.Sum(x => x.Net), MidpointRounding.AwayFromZero);
            // The total Net is rounded to a whole unit, away from zero on a .5 tie, and the
            // difference is posted to balance the voucher. For example, Nets summing to 100.40
            // round to 100, giving -0.40, while 100.50 rounds to 101, giving +0.50.
            decimal roundoffDiff = DtTotAmt - filterList.Sum(x => x.Net);
            // An empty list sums to 0 and gives no difference, so the filterList[0] reads below
            // run only when at least one row exists.
            if (roundoffDiff != 0)
            {
                GeneralSettingsRoundoffSettingsData _rSettingsData = LoginUserSession._getGeneralSettingsData;
                // The round-off account comes from the general settings when
                // DoNotPostToSaleAccount is 1, otherwise from the first row's contra account.
                // Either way it is stored in _headerData, where the header method later reads it.
                if (_rSettingsData.DoNotPostToSaleAccount == 1)
                    _headerData.RoundoffAccount = _rSettingsData.SalesRoundoffAccount.BaseData;
                else
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;

                decimal RoundoffCrAmount = 0;
                decimal RoundoffDbAmount = 0;
                decimal RoundoffCrAmountInNative = 0;
                decimal RoundoffDbAmountInNative = 0;
                // The side of the posting follows the sign of roundoffDiff. Both the credit side
                // and the debit side store the absolute difference.
                if (roundoffDiff < 0)
                {
                    // For example, -0.40 becomes a credit of 0.40, and at exchange rate 2 the
                    // converted credit is 0.80.
                    RoundoffCrAmount = Math.Abs(roundoffDiff);
                    RoundoffCrAmountInNative = Math.Abs(RoundoffCrAmount * _headerData.ExchangeRate);
                }
                else
                {
                    RoundoffDbAmount = roundoffDiff;
                    RoundoffDbAmountInNative = Math.Abs(RoundoffDbAmount * _headerData.ExchangeRate);
                }

                // The round-off entry reuses row number 1 and the first row's date and party,
                // carries no line info, and is the only call here that fills the credit slots.
                new VoucherDataHelper().AddLedgerDataXElement(LedgerXElement, _menuItemId, _transId, 1, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, RoundoffCrAmount, RoundoffDbAmount, string.Empty, 0, RoundoffCrAmountInNative, RoundoffDbAmountInNative);
            }
            // An empty list returns an empty Ledger element.
            return LedgerXElement;
        }

        /// <summary>
        /// Emits one AcceptedRejectedInfoData per row, with RNo counted from 1 as in the ledger
        /// method. The accepted and rejected bin ids come from the header and are the same on every
        /// row; only the quantities vary.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForImport(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement BodyXElement = new XElement("AcceptedRejectedInfo");
            int transCount = 0;

            foreach (HSPMedicinesReturnsNewBodyData data in filterList)
            {
                transCount = transCount + 1;
                XElement ItemNData = new XElement("AcceptedRejectedInfoData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", transCount),
                new XAttribute("AcceptedBinId", _headerData.StorageBin.Id),
                new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                new XAttribute("AcceptedQty", data.AcceptedQty),
                new XAttribute("RejectedQty", data.RejectedQty)
                );
                BodyXElement.Add(ItemNData);
            }
            return BodyXElement;
        }

        /// <summary>
        /// Builds a Header/HeaderData pair for one row. Date, party and RefBillNo come from the
        /// row, and every other value comes from _headerData. It overwrites _headerData.Party with
        /// the row's party, so later readers of _headerData see the party of the last row passed
        /// in.
        /// </summary>
        public XElement GetHeaderDataXElementForSalesInvoicesMultiple(HSPMedicinesReturnsNewBodyData data)
        {
            _headerData.Party = data.Party;
            XElement HeaderXElement = new XElement("Header");
            // Several slots hold fixed zeros: warehouse, department, project, profit and cost
            // centre, area, MRV number, BED and both ed cess accounts. BeatId and RouteId carry
            // the damaged and transit bin ids. OrderVNoId carries Inclusive converted to an
            // integer, and BRSClearDate is the session's default date.
            XElement HeaderDataElement = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", data.DateAsyyyyMMdd),
                    new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", data.Party.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                    new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", _headerData.BaseData.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", _headerData.Division.Id),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", _headerData.DamagedBin.Id),
                    new XAttribute("RouteId", _headerData.TransitBin.Id),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", data.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );
            // The caller receives the wrapper Header element, with the single HeaderData element
            // as its only child.
            HeaderXElement.Add(HeaderDataElement);
            return HeaderXElement;
        }

        /// <summary>
        /// Copies header fields from the first child of dataXElement into _headerData, but only
        /// when exactly one pending list is selected; with zero or several, nothing changes. Each
        /// field is set only when its attribute exists, so an absent attribute keeps the current
        /// value.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                // Only the first child is read, and any further children are ignored.
                List<XElement> headerXElementList = dataXElement.Elements().ToList();
                if (headerXElementList != null && headerXElementList.Count > 0)
                {
                    // Master ids are resolved through lh against the matching list, here
                    // LocationList, and the same pattern repeats for bin, exchange rate type, tax
                    // class, price list, voucher type, agent, transporter and executive.
                    if (headerXElementList[0].Attribute("LocationId") != null)
                        _headerData.Location = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("LocationId").Value, LocationList);
                    if (headerXElementList[0].Attribute("BinId") != null)
                        _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("BinId").Value, StorageBinList);
                    if (headerXElementList[0].Attribute("ExchangeRateTypeId") != null)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);
                    // Convert.ToDateTime throws a FormatException on a value it cannot parse. That
                    // stops the remaining fills, while fields already assigned keep their new
                    // values.
                    if (headerXElementList[0].Attribute("DueDate") != null)
                        _headerData.DueDate = Convert.ToDateTime(headerXElementList[0].Attribute("DueDate").Value);
                    if (headerXElementList[0].Attribute("ContraAccountId") != null)
                    {
                        // Unlike the other ids, the contra account is first loaded from the
                        // database by id and then checked against ContraAccountList.
                        CommonMstData tmp = lh.GetMasterDataFromDataBaseUsingMstId(headerXElementList[0].Attribute("ContraAccountId").Value);
                        _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(tmp, ContraAccountList);
                    }
                    if (headerXElementList[0].Attribute("TaxClassId") != null)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("TaxClassId").Value, TaxClassList);
                    if (headerXElementList[0].Attribute("PriceListId") != null)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("PriceListId").Value, PriceListList);
                    if (headerXElementList[0].Attribute("VoucherTypeId") != null)
                        _headerData.BaseData = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("VoucherTypeId").Value, VoucherTypeList);
                    if (headerXElementList[0].Attribute("AgentId") != null)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("AgentId").Value, AgentList);
                    if (headerXElementList[0].Attribute("TransporterId") != null)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("TransporterId").Value, TransporterList);
                    if (headerXElementList[0].Attribute("ExecutiveId") != null)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(headerXElementList[0].Attribute("ExecutiveId").Value, ExecutiveList);
                    // Text fields such as RefBillNo, LRNo, Broker, Vehicle, Driver and Remarks are
                    // copied as they are, without any lookup.
                    if (headerXElementList[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = headerXElementList[0].Attribute("RefBillNo").Value;
                    if (headerXElementList[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(headerXElementList[0].Attribute("RefBillDate").Value);
                    if (headerXElementList[0].Attribute("LRNo") != null)
                        _headerData.LRNo = headerXElementList[0].Attribute("LRNo").Value;
                    if (headerXElementList[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(headerXElementList[0].Attribute("LRDate").Value);
                    if (headerXElementList[0].Attribute("Broker") != null)
                        _headerData.Broker = headerXElementList[0].Attribute("Broker").Value;
                    if (headerXElementList[0].Attribute("WayBill") != null)
                        _headerData.Waybill = headerXElementList[0].Attribute("WayBill").Value;
                    if (headerXElementList[0].Attribute("Vehicle") != null)
                        _headerData.Vehicle = headerXElementList[0].Attribute("Vehicle").Value;
                    if (headerXElementList[0].Attribute("Driver") != null)
                        _headerData.Driver = headerXElementList[0].Attribute("Driver").Value;
                    if (headerXElementList[0].Attribute("Remarks") != null)
                        _headerData.Remarks = headerXElementList[0].Attribute("Remarks").Value;
                }
            }
        }
    }
}
