/*
 * Builds the XML fragments for saving imported purchase voucher rows, plus the header fragment for
 * a sales import. Each method takes the filtered body rows and returns one root element (Ledger,
 * StockValuation, StockLedger, BodyTaxAccounts, Summary, AutoChassisNoInfo or Header) whose
 * children are stamped with the shared _menuItemId and _transId. The methods read header values
 * from _headerData and, for the summary, from _footerData, so both must be filled before any of
 * them is called. Row numbers come from each row's position in the list, so passing the same list
 * to every method keeps RNo values aligned across the fragments. The ledger method also writes
 * _headerData.RoundoffAccount as a side effect.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        #region Purchase Voucher Import Save

        /// <summary>
        ///For Purchase Voucher Import Save (LedgerSave)
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // Root for all ledger lines of the import. A row can add zero to four lines here:
            // AssVal, Disbursement, tax, round-off and charges/deductions each add one when their
            // amount is non-zero.
            XElement Ledger = new XElement("Ledger");
            // Row counter shared by every ledger line of one body row, so that all of a row's
            // lines carry the same RNo.
            int RNo = 0;
            // A null or empty list returns an empty Ledger element rather than failing.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var row in filterList)
                {
                    // RNo is incremented before any amount check, so a row that posts nothing
                    // still uses up its number. This keeps RNo equal to the row's position (first
                    // row is 1), matching the RNo the stock and tax-account methods give the same
                    // row.
                    RNo += 1;
                    // Assessable value goes in the first of the two amount slots and again in the
                    // first of the trailing pair, with zeros in the second slots.
                    if (row.AssVal != 0)
                    {
                        //Party Cr, Contra Account Dr
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger,
                                                                _menuItemId, _transId, RNo, row.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, row.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, row.AssVal, 0,
                                                                row.LineInfo, 0, row.AssVal, 0);
                    }

                    // Disbursement is passed in the second amount slot and the second trailing
                    // slot, the opposite side from the AssVal line, and is posted against the
                    // header's DisbursementAccount rather than the contra account.
                    if (row.Disbursement != 0)
                    {
                        //Party Cr, Contra Account Dr
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger,
                                                                _menuItemId, _transId, RNo, row.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, row.Party.BaseData.Id, _headerData.DisbursementAccount.BaseData.Id, 0, row.Disbursement,
                                                                row.LineInfo, 0, 0, row.Disbursement);
                    }

                    // Only one tax line is posted per row. When VAT and CST are both non-zero, VAT
                    // wins and CST is not posted for that row.
                    if (row.VAT != 0 || row.CST != 0)
                    {
                        decimal taxValue = 0;
                        long accountId = 0;
                        // VAT always goes to the header Account and ignores any per-row VAT
                        // account id.
                        if (row.VAT != 0)
                        {
                            accountId = _headerData.Account.BaseData.Id;
                            taxValue = row.VAT;
                        }
                        else if (row.CST != 0)
                        {
                            // A CST account id of zero or less falls back to the header contra
                            // account. For example, CSTAccountId 0 with CST 18.50 posts 18.50
                            // against ContraAccount.
                            if (row.CSTAccountId > 0)
                            {
                                accountId = row.CSTAccountId;
                                taxValue = row.CST;
                            }
                            else
                            {
                                accountId = _headerData.ContraAccount.BaseData.Id; //@ContraAccount = CST Selected in Tax Allocation
                                taxValue = row.CST;
                            }

                        }
                        //Party Cr / Tax Account, Contra Account Dr / Tax Account
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger,
                                                                _menuItemId, _transId, RNo, row.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, row.Party.BaseData.Id, accountId, taxValue, 0,
                                                                row.LineInfo, 0, taxValue, 0);
                    }

                    // Round-off is split by sign into one side. A value of -0.40 gives Dr 0.40 and
                    // Cr 0. A value of 0.35 gives Cr 0.35 and Dr 0.
                    if (row.RoundOffAmount != 0)
                    {
                        decimal Dr = 0; decimal Cr = 0;
                        if (row.RoundOffAmount < 0)
                        {
                            Dr = Math.Abs(row.RoundOffAmount); //Dr
                        }
                        else
                        {
                            Cr = row.RoundOffAmount; //Cr
                        }

                        // The setting is read again for every row that has a round-off amount.
                        GeneralSettingsRoundoffSettingsData generalSettingsRoundOffSettingsData = LoginUserSession._getGeneralSettingsData;
                        // A flag value of exactly 1 sends round-off to the purchase round-off
                        // account from settings. Any other value posts it to the header contra
                        // account.
                        if (generalSettingsRoundOffSettingsData.DoNotPostToPurchaseAccount == 1)
                        {
                            // This overwrites the shared header field, so after the call
                            // RoundoffAccount holds whatever the last round-off row chose. Other
                            // code that reads _headerData.RoundoffAccount sees this value.
                            _headerData.RoundoffAccount = generalSettingsRoundOffSettingsData.PurchaseRoundoffAccount; // Purchase Round Off A/c
                        }
                        else
                        {
                            _headerData.RoundoffAccount = _headerData.ContraAccount;// Purchase Account
                        }

                        ////Party Cr, Contra Account Dr
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger,
                                                                _menuItemId, _transId, RNo, row.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, filterList[0].Party.BaseData.Id, _headerData.RoundoffAccount.BaseData.Id, Cr, Dr,
                                                                string.Empty, 0, Cr, Dr);
                    }

                    // One line carries both amounts: Charges in the first slot and Deductions in
                    // the second. The flag argument is 1 here where every other ledger line passes
                    // 0, and the party again comes from the first row.
                    if (row.Charges != 0 || row.Deductions != 0)
                    {
                        //Party Cr, Contra Account Dr
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger,
                                                                _menuItemId, _transId, RNo, row.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, filterList[0].Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, row.Charges, row.Deductions,
                                                                row.LineInfo, 1, row.Charges, row.Deductions);
                    }
                }
            }
            return Ledger;
        }

        /// <summary>
        /// For Import Save (StockValuationSave) - Input Stock
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // One StockValuationData child per row, with no filtering. Rows with zero quantity or
            // value still produce an entry.
            XElement StockValuation = new XElement("StockValuation");
            int RNo = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var row in filterList)
                {
                    // Same position-based numbering as the ledger, so each valuation entry's RNo
                    // matches that row's ledger lines.
                    RNo += 1;
                    // Uses DateAsString where the ledger uses DateAsyyyyMMdd, and passes AssVal in
                    // two consecutive value positions. Bin and currency come from the header, not
                    // the row.
                    XElement StockValuationElement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                                                            RNo, row.DateAsString, _headerData.StorageBin.Id, row.VehicleModel.Id, 0, 0, 0, row.Qty, row.AssVal, row.AssVal, _headerData.Currency.Id, 1, 0);
                    StockValuation.Add(StockValuationElement);
                }
            }
            return StockValuation;
        }

        /// <summary>
        /// For Import Save (StockLedgerSave) - Input Stock
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // One StockLedger child per row, numbered in list order like the other fragments.
            XElement StockLedger = new XElement("StockLedger");
            int RNo = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var row in filterList)
                {
                    RNo += 1;
                    // Branch, location and storage bin come from the header, while model, size,
                    // colour, quantity and value come from the row. The narration-like string
                    // argument is passed empty.
                    XElement StockLedgerElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                                                    RNo, row.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, row.VehicleModel.Id,
                                                    0, 0, row.Qty, row.AssVal, row.Size.Id, row.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    StockLedger.Add(StockLedgerElement);
                }
            }
            return StockLedger;
        }

        /// <summary>
        /// Builds one BodyTaxAccountsData child per row to record which VAT and CST accounts that
        /// row used. Rows are numbered by position like the ledger and stock fragments, so a row's
        /// tax accounts line up with its ledger lines.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            XElement BodyTaxAccountsElement = new XElement("BodyTaxAccounts");
            int RNo = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var row in filterList)
                {
                    RNo += 1;

                    // Both ids start at zero and are always replaced by one of the branches below,
                    // so no row is written with a zero VAT or CST account.
                    long VatAccId = 0;
                    long CstAccId = 0;
                    // A row id of zero or less falls back to the header contra account. A row with
                    // VATAccountId 0 and CSTAccountId 42 is written as VATAccountId = contra id,
                    // CSTAccountId = 42.
                    if (row.VATAccountId > 0)
                        VatAccId = row.VATAccountId;
                    else
                        VatAccId = _headerData.ContraAccount.BaseData.Id;

                    if (row.CSTAccountId > 0)
                        CstAccId = row.CSTAccountId;
                    else
                        CstAccId = _headerData.ContraAccount.BaseData.Id;

                    // Service tax, BED and the two cess account ids are always written as 0.
                    XElement BodyTaxAccountsElementData = new XElement("BodyTaxAccountsData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", RNo),
                                                            new XAttribute("VATAccountId", VatAccId),
                                                            new XAttribute("CSTAccountId", CstAccId),
                                                            new XAttribute("STAccountId", 0),
                                                            new XAttribute("BEDAccountId", 0),
                                                            new XAttribute("EdCessAccountId", 0),
                                                            new XAttribute("SHEdCessAccountId", 0)
                                                            );

                    BodyTaxAccountsElement.Add(BodyTaxAccountsElementData);
                }
            }
            return BodyTaxAccountsElement;
        }

        /// <summary>
        /// Builds a single SummaryData element totalling the list. An empty list gives zero for
        /// every summed attribute. Unlike the other builders, it does not check the list for null
        /// before summing.
        /// </summary>
        public XElement GetSummaryDataXElementForPurchaseVoucherMultiple(List<ImportAutoSalesBodyData> filterList)
        {
            XElement SummaryElement = new XElement("Summary");
            // Each total is a separate LINQ Sum pass over the list. The tax types not handled by
            // the import (service tax, BED, cesses, additional VAT) are fixed at 0.
            XElement SummaryElementData = new XElement("SummaryData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                                new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                                new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                                                new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                                                new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                                                new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                                                new XAttribute("ServiceTax", 0),
                                                new XAttribute("BED", 0),
                                                new XAttribute("EdCess", 0),
                                                new XAttribute("SHEdCess", 0),
                                                new XAttribute("CST", filterList.Sum(x => x.CST)),
                                                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                                new XAttribute("AddlVAT", 0),
                                                new XAttribute("Net", filterList.Sum(x => x.Net)),
                                                new XAttribute("Charges", filterList.Sum(x => x.Charges)),
                                                new XAttribute("Deductions", filterList.Sum(x => x.Deductions)),
                                                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                                new XAttribute("Roundoff", filterList.Sum(x => x.RoundOffAmount)),
                                                new XAttribute("BillValue", filterList.Sum(x => x.Net) + filterList.Sum(x => x.Charges) - filterList.Sum(x => x.Deductions)),
                                                new XAttribute("Adjusted", 0),
                                                new XAttribute("Payment", 0),
                                                new XAttribute("Balance", 0),
                                                new XAttribute("BillDiscRate", 0),
                                                new XAttribute("BillDisc", filterList.Sum(x => x.Disc) + filterList.Sum(x => x.AddlDisc)),
                                                new XAttribute("TDS", 0),
                                                new XAttribute("OtherCosts", 0)
                                                );
            SummaryElement.Add(SummaryElementData);
            return SummaryElement;
        }

        /// <summary>
        ///For Purchase Voucher Import Save (AutoChassisNoInfo)
        /// </summary>
        /// <returns></returns>
        public XElement GetVehicleChasssisDataXElementForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // Writes one AutoChassisNoInfoData child per chassis entry, not per row, so a row with
            // three chassis adds three children.
            XElement Element = new XElement("AutoChassisNoInfo");
            // RefRNo is the row's position, matching the RNo that the ledger and stock fragments
            // give the same row.
            int RefRNo = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var row in filterList)
                {
                    RefRNo += 1;
                    // The chassis counter restarts for each row. For example, the second row with
                    // three chassis yields (RefRNo, RNo) pairs (2,1), (2,2), (2,3).
                    int RNo = 0;
                    foreach (var chassis in row.ChassisDataSource)
                    {
                        RNo += 1;
                        // Model and bin come from the row and header. Every other chassis detail
                        // comes from the chassis entry itself.
                        XElement bodyElement = new XElement("AutoChassisNoInfoData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RefRNo", RefRNo),
                                                            new XAttribute("RNo", RNo),
                                                            new XAttribute("ModelId", row.VehicleModel.Id),
                                                            new XAttribute("ChassisNo", chassis.ChassisNo),
                                                            new XAttribute("EngNo", chassis.EngineNo),
                                                            new XAttribute("KeyNo", chassis.KeyNo),
                                                            new XAttribute("ManufacturingDate", chassis.ManufacturingDateAsyyyyMMdd),
                                                            new XAttribute("BatteryNo", chassis.BatteryNo),
                                                            new XAttribute("BatteryMake", chassis.BatteryMake),
                                                            new XAttribute("WheelType", chassis.WheelType),
                                                            new XAttribute("Disc", chassis.Disc),
                                                            new XAttribute("AutoStart", chassis.AutoStart),
                                                            new XAttribute("ReceivedQty", 0),
                                                            new XAttribute("IssuedQty", 1),
                                                            new XAttribute("AgainstTransId", chassis.AgainstTransId),
                                                            new XAttribute("Narration", chassis.Narration),
                                                            new XAttribute("BinId", _headerData.StorageBin.Id)
                                                            );
                        Element.Add(bodyElement);
                    }
                }
            }
            return Element;
        }
        #endregion Purchase Voucher Import Save

        #region Sales Voucher Import Save
        /// <summary>
        /// For Import Save (HeaderSave)
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForImportForSI(ImportAutoSparesBodyData data)
        {
            // Builds the single HeaderData element for one imported sales record. Party, contra
            // account, agent, transporter, voucher type, executive, division, reference, LR,
            // remarks and transport fields come from the record. Branch, location, price list, tax
            // class, currency and bin come from _headerData.
            XElement headerData = new XElement("Header");
            // Ids that the import does not set (warehouse, department, project, cost and profit
            // centres, area, beat, route, tax accounts, exchange rate) are written as 0.
            XElement xElementStockRequestData = new XElement("HeaderData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Date", data.DateAsString),
                                                new XAttribute("DueDate", data.DueDateAsString),
                                                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("LocationId", _headerData.Location.Id),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AccountId", data.Party.BaseData.Id),
                                                new XAttribute("ContraAccountId", data.ContraAccount.BaseData.Id),
                                                new XAttribute("VATAccountId", 0),
                                                new XAttribute("RoundoffAccountId", 0),
                                                new XAttribute("TaxTypeId", 0),
                                                new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                new XAttribute("AgentId", data.Agent.Id),
                                                new XAttribute("TransporterId", data.Transporter.Id),
                                                new XAttribute("VoucherTypeId", data.VoucherType.Id),
                                                new XAttribute("ExecutiveId", data.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", data.Division.Id),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", 0),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                new XAttribute("MRVNoId", 0),
                                                new XAttribute("RefBillNo", data.RefBillNo),
                                                new XAttribute("RefBillDate", data.RefBillDateAsString),
                                                new XAttribute("LRNo", data.LRNo),
                                                new XAttribute("LRDate", data.LRDateAsString),
                                                new XAttribute("Remarks", data.Remarks),
                                                new XAttribute("CSTAccountId", 0),
                                                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                new XAttribute("ServiceTaxAccountId", 0),
                                                new XAttribute("BEDAccountId", 0),
                                                new XAttribute("EdCessAccountId", 0),
                                                new XAttribute("SHEdCessAccountId", 0),
                                                new XAttribute("Broker", data.Broker),
                                                new XAttribute("Waybill", data.Waybill),
                                                new XAttribute("Vehicle", data.Vehicle),
                                                new XAttribute("Driver", data.Driver),
                                                new XAttribute("CurrencyId", _headerData.Currency.Id),
                                                new XAttribute("ExchangeRateTypeId", 0),
                                                new XAttribute("ExchangeRate", 0),
                                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                                new XAttribute("BRSStatus", string.Empty),
                                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                );
            headerData.Add(xElementStockRequestData);

            return headerData;
        }

        #endregion Sales Voucher Import Save
    }
}
