/*
 * Turns a list of imported spares sales-invoice rows into the XML sections of one voucher: product
 * rows, a pending balance, pending set-offs, ledger postings, stock ledger rows, a totals summary
 * and per-row tax accounts. Every section is stamped with the shared _menuItemId and _transId.
 * Header values come from _headerData, and the round-off type comes from _footerData. The methods
 * are meant to be called in order: the products method writes each row's number into item.RNo, and
 * the ledger method writes default service-tax and cess account ids back into the items, which the
 * tax-accounts method reads afterwards. The pending method advances the shared _pendingId counter
 * on each call that emits a row.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Helpers;
using System.Linq;
using System.Data.OleDb;
using TalleTor.Constants;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;



namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        #region sales invoices Spares

        /// <summary>
        /// Builds one ProductsData element per row, numbered from 1 in list order. Header-level ids
        /// (contra account, location, agent, transporter, division, bin) repeat on every row, while
        /// free quantity, BED, customs and most dimension ids are written as zero. An empty list
        /// gives an empty Products element. Product, Unit, Executive, Size and Color on each item,
        /// and the header objects, must be non-null, because their Id is read directly.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultipleForSI(List<ImportAutoSparesBodyData> filterList)
        {
            XElement productsDataXElement = new XElement("Products");
            int rno = 0;
            foreach (ImportAutoSparesBodyData item in filterList)
            {
                // The counter is incremented before use, so the first row gets RNo 1 and the third
                // gets 3.
                rno++;
                // Writes the row number back into the item, so the item keeps the same number this
                // output gives it.
                item.RNo = rno;
                // DueDate, Date2 and Date3 take the current system date in yyyy-MM-dd form at
                // build time, not the row's invoice date. Date1 carries the row's expiry date
                // string as given.
                XElement xElement = new XElement("ProductsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", rno),
                                        new XAttribute("PendingId", item.PendingId),
                                        new XAttribute("ProductId", item.Product.Id),
                                        new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                        new XAttribute("UnitId", item.Unit.Id),
                                        new XAttribute("Qty", item.Qty),
                                        new XAttribute("CF", item.CF),
                                        new XAttribute("FreeUnitId", 0),
                                        new XAttribute("FreeCF", 0),
                                        new XAttribute("FreeQty", 0),
                                        new XAttribute("MRP", item.MRP),
                                        new XAttribute("MRPAmount", item.MRPAmount),
                                        new XAttribute("Rate", item.Rate),
                                        new XAttribute("Gross", item.Gross),
                                        new XAttribute("DiscRate", item.DiscRate),
                                        new XAttribute("Disc", item.Disc),
                                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                                        new XAttribute("AddlDisc", item.AddlDisc),
                                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                                        new XAttribute("AssVal", item.AssVal),
                                        new XAttribute("ServiceTaxRate", item.STRate),
                                        new XAttribute("ServiceTax", item.ST),
                                        new XAttribute("BEDRate", 0d),
                                        new XAttribute("BED", 0d),
                                        new XAttribute("EdCessRate", item.EdCessRate),
                                        new XAttribute("EdCess", item.EdCess),
                                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                                        new XAttribute("SHEdCess", item.SHEdCess),
                                        new XAttribute("CSTRate", item.CSTRate),
                                        new XAttribute("CST", item.CST),
                                        new XAttribute("VATRate", item.VATRate),
                                        new XAttribute("VAT", item.VAT),
                                        new XAttribute("Net", item.Net),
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
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("LineInfo", item.LineInfo),
                                        new XAttribute("SizeId", item.Size.Id),
                                        new XAttribute("ColorId", item.Color.Id),
                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Narration1", item.Narration1),
                                        new XAttribute("Narration2",string.Empty),
                                        new XAttribute("Narration3", string.Empty),
                                        new XAttribute("Narration4", string.Empty),
                                        new XAttribute("Narration5", string.Empty),
                                        new XAttribute("Date1", item.ExpiryDateAsString),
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
                                        new XAttribute("MarginRate", decimal.Zero),
                                        new XAttribute("SDiscRate", decimal.Zero),
                                        new XAttribute("RackId", 0),
                                        new XAttribute("StyleNo", string.Empty),
                                        new XAttribute("UPLUG",0));
                // Rows are appended in list order, so element order matches RNo.
                productsDataXElement.Add(xElement);
            }

            return productsDataXElement;
        }

        /// <summary>
        /// Emits at most one PendingData row for the whole list, keyed to the first row's party, so
        /// all rows are expected to belong to one party. filterList must hold at least one item,
        /// because indexing [0] on an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultipleForSI(List<ImportAutoSparesBodyData> filterList)
        {

            XElement pendingDataXElement = new XElement("Pending");

            // Loads the party master by the first row's party id, only to read its type for the
            // check below.
            PartyMstData party = lh.GetPartyMstData(filterList[0].Party.BaseData.Id);

            // A row is written only when the party type is neither Debtor nor Creditor. For either
            // of those two types, the returned Pending element is empty and _pendingId is left
            // unchanged.
            if (!party.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Debtor)) && !party.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Creditor)))
            {

                // _pendingId is instance state shared across calls. Each call that emits a row
                // takes the next id, so two invoices saved by the same view model get distinct
                // pending ids.
                _pendingId++;

                // PendingValue is the bill value: the sum of Net plus the sum of Charges minus the
                // sum of Deductions. For example, Nets of 100 and 50 with 10 charges and 5
                // deductions give 155, the same figure the summary writes as BillValue.
                XElement xElement = new XElement("PendingData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("PendingId", _pendingId),
                                        new XAttribute("RNo", 1),
                                        new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.ReferenceType1)),
                                        new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                        new XAttribute("PendingBaseId", filterList[0].Party.BaseData.Id),
                                        new XAttribute("PendingItemId", 0),
                                        new XAttribute("PendingValue", filterList.Sum(x => x.Net) + filterList.Sum(x => x.Charges) - filterList.Sum(x => x.Deductions)),
                                        new XAttribute("PendingToBranchId", 0)
                                        );
                pendingDataXElement.Add(xElement);
            }
            return pendingDataXElement;
        }

        /// <summary>
        /// Writes a set-off row only for items that reference a pending type and carry a positive
        /// base quantity. An empty or fully filtered list gives an empty PendingSetoff element.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSaveForSI(List<ImportAutoSparesBodyData> filterList)
        {
            XElement pendingSetoffDataXElement = new XElement("PendingSetoff");
            int rno = 0;
            foreach (ImportAutoSparesBodyData item in filterList)
            {
                // Both conditions must hold. A row with PendingTypeId 0, or with QtyInBase 0 or
                // negative, is skipped.
                if (item.PendingTypeId > 0 && item.QtyInBase > decimal.Zero)
                {
                    // rno counts only emitted rows, so it can differ from item.RNo. With three
                    // items where the second is skipped, the first and third get RNo 1 and 2.
                    rno++;
                    // The set-off value is the base-unit quantity, not an amount. The row is tied
                    // to the item's own PendingId, not to _pendingId.
                    XElement xElement = new XElement("PendingSetoffData",
                                            new XAttribute("PendingId", item.PendingId),
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", rno),
                                            new XAttribute("PendingSetoffValue", item.QtyInBase));
                    pendingSetoffDataXElement.Add(xElement);
                }
            }
            return pendingSetoffDataXElement;
        }

        /// <summary>
        /// Posts ledger entries for each row, one per nonzero component: assessable value, service
        /// tax, cess, higher cess, VAT or CST, charges/deductions, and discount. A row can yield
        /// zero to seven entries, and all of them share that row's rno. After the loop, one
        /// round-off entry is added for the whole list. Tax entries fall back to the header contra
        /// account when the item has no account of its own.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSIImportSaveForSI(List<ImportAutoSparesBodyData> filterList)
        {
            int rno = 0;
            XElement ledgerDataXElement = new XElement("Ledger");

            foreach (ImportAutoSparesBodyData item in filterList)
            {
                // rno advances for every row, even rows that post nothing, so it stays equal to
                // the row's position in the list and matches the RNo the products method assigns.
                rno++;



                // The assessable value is posted to the header contra account. The amount goes in
                // the slot that the round-off call below fills with dr, and is repeated in the
                // second-to-last slot.
                if (item.AssVal != decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, item.AssVal, decimal.Zero, item.LineInfo, 0, item.AssVal, decimal.Zero);
                }

                if (item.ST != decimal.Zero)
                {
                    long acid = 0;
                    // A positive STAccountId is used as is. Zero or negative means no account, so
                    // the contra account is used instead.
                    if (item.STAccountId > 0)
                        acid = item.STAccountId;
                    else
                    {
                        // The fallback is stored in the item. The BodyTaxAccounts element built
                        // later from the same items therefore shows the contra account id here
                        // instead of zero.
                        item.STAccountId = _headerData.ContraAccount.BaseData.Id;
                        acid = item.STAccountId;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, acid, item.ST, decimal.Zero, item.LineInfo, 0, item.ST, decimal.Zero);
                }

                if (item.EdCess != decimal.Zero)
                {
                    long acid = 0;
                    // Same fallback as service tax, with the contra account written back into
                    // EdCessAccountId.
                    if (item.EdCessAccountId > 0)
                        acid = item.EdCessAccountId;
                    else
                    {
                        item.EdCessAccountId = _headerData.ContraAccount.BaseData.Id;
                        acid = item.EdCessAccountId;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, acid, item.EdCess, decimal.Zero, item.LineInfo, 0, item.EdCess, decimal.Zero);
                }
                if (item.SHEdCess != decimal.Zero)
                {
                    long acid = 0;
                    // Same fallback again, written back into SHEdCessAccountId.
                    if (item.SHEdCessAccountId > 0)
                        acid = item.SHEdCessAccountId;
                    else
                    {
                        item.SHEdCessAccountId = _headerData.ContraAccount.BaseData.Id;
                        acid = item.SHEdCessAccountId;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, acid, item.SHEdCess, decimal.Zero, item.LineInfo, 0, item.SHEdCess, decimal.Zero);
                }
                // VAT and CST share one entry. When both are nonzero, VAT takes precedence, and
                // only its amount and account are used.
                if (item.VAT != decimal.Zero || item.CST != decimal.Zero)
                {
                    decimal taxVal = 0;
                    long acid = 0;
                    if (item.VAT != decimal.Zero)
                    {
                        // Unlike the taxes above, the VAT fallback is not written back to the
                        // item, so BodyTaxAccounts still reports the item's own VATAccountId.
                        if (item.VATAccountId > 0)
                            acid = item.VATAccountId;
                        else
                            acid = _headerData.ContraAccount.BaseData.Id;
                        taxVal = item.VAT;
                    }
                    else
                    {
                        // The CST branch runs only when VAT is zero. It uses the same
                        // non-persisted fallback to the contra account.
                        if (item.CSTAccountId > 0)
                            acid = item.CSTAccountId;
                        else
                            acid = _headerData.ContraAccount.BaseData.Id;
                        taxVal = item.CST;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, acid, taxVal, decimal.Zero, item.LineInfo, 0, taxVal, decimal.Zero);
                }

                // Charges and deductions share one entry against the contra account, with charges
                // in the first amount slot and deductions in the second. This is the only call in
                // the method that passes 1 in the flag position; every other call passes 0.
                if (item.Charges != decimal.Zero || item.Deductions != decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, item.Charges, item.Deductions, item.LineInfo, 1, item.Charges, item.Deductions);
                }
                // The test is on the combined discount, so Disc 5 with AddlDisc -5 posts nothing.
                // Disc 12 with AddlDisc 3 posts 15 in the second amount slot. The line text here
                // comes from the header remarks, not from item.LineInfo.
                if(item.Disc + item.AddlDisc !=decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, item.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, decimal.Zero, item.Disc+item.AddlDisc, _headerData.Remarks, 0, decimal.Zero, item.Disc + item.AddlDisc);
                }

            }

            // Round-off is totalled across all rows and posted as a single entry. This is the same
            // total the summary writes as Roundoff.
            decimal roundOffValue = filterList.Sum(x => x.RoundOffAmount);
            if (roundOffValue != decimal.Zero)
            {
                long acid = 0;
                // The round-off account choice depends on the logged-in session's general
                // settings.
                GeneralSettingsRoundoffSettingsData gSettingsData = LoginUserSession._getGeneralSettingsData;

                // When DoNotPostToSaleAccount is 1, the settings' sales round-off account is used.
                // Otherwise the first row's own contra account is used, not the header's.
                if(gSettingsData.DoNotPostToSaleAccount==1)
                {
                    acid = gSettingsData.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    acid = filterList[0].ContraAccount.BaseData.Id;
                }
                
                decimal cr = 0;
                decimal dr = 0;
                decimal fCr = 0;
                decimal fDr = 0;
                // The sign picks the side. A total of -0.40 gives cr 0.40 and dr 0, while +0.35
                // gives dr 0.35 and cr 0. A zero total never reaches this point.
                if (roundOffValue < decimal.Zero)
                {
                    cr = Math.Abs(roundOffValue);
                }
                else
                {
                    dr = roundOffValue;
                }

                // The entry uses rno 0, which sets it apart from the per-row entries numbered from
                // 1. The date and party come from the first row, and fDr and fCr stay zero.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.BaseData.Id, filterList[0].Party.BaseData.Id, acid, dr, cr, string.Empty, 0, fDr, fCr);

            }
            return ledgerDataXElement;
        }
        /// <summary>
        /// Adds one stock ledger row per item, numbered from 1 in list order like the product rows.
        /// Each row uses the header location and bin, with the item's product, entered Qty (not
        /// QtyInBase), gross, size and color. The other arguments are passed as zero or empty.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSIForImportSaveForSI(List<ImportAutoSparesBodyData> filterList)
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");
            int rno = 0;
            foreach (ImportAutoSparesBodyData item in filterList)
            {
                rno++;
                // A new helper instance is created per row, and the element it returns is appended
                // in list order.
                XElement xElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno, item.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.Qty, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                stockLedgerDataXElement.Add(xElement);
            }
            return stockLedgerDataXElement;
        }


        /// <summary>
        /// Produces a single SummaryData row of column totals across all items. Sum over an empty
        /// list yields zero, so an empty list gives all-zero totals rather than an error. BED,
        /// AddlVAT, Adjusted, Payment, Balance, BillDiscRate, TDS and OtherCosts are always zero.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultipleForSI(List<ImportAutoSparesBodyData> filterList)
        {
            XElement summaryDataXElement = new XElement("Summary");
            XElement xElement = new XElement("SummaryData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                    new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                    new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                    new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                                    new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                                    new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                                    new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                                    new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                                    new XAttribute("BED", decimal.Zero),
                                    new XAttribute("EdCess", filterList.Sum(x => x.EdCess)),
                                    new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                                    new XAttribute("CST", filterList.Sum(x => x.CST)),
                                    new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                    new XAttribute("AddlVAT", decimal.Zero),
                                    new XAttribute("Net", filterList.Sum(x => x.Net)),
                                    new XAttribute("Charges", filterList.Sum(x => x.Charges)),
                                    new XAttribute("Deductions", filterList.Sum(x => x.Deductions)),
                                    new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                    new XAttribute("Roundoff", filterList.Sum(x => x.RoundOffAmount)),
                                    new XAttribute("BillValue", filterList.Sum(x => x.Net) + filterList.Sum(x => x.Charges) - filterList.Sum(x => x.Deductions)),
                                    new XAttribute("Adjusted", decimal.Zero),
                                    new XAttribute("Payment", decimal.Zero),
                                    new XAttribute("Balance", decimal.Zero),
                                    new XAttribute("BillDiscRate", decimal.Zero),
                                    new XAttribute("BillDisc", filterList.Sum(x => x.Disc) + filterList.Sum(x => x.AddlDisc)),
                                    new XAttribute("TDS", decimal.Zero),
                                    new XAttribute("OtherCosts", decimal.Zero));
            summaryDataXElement.Add(xElement);

            return summaryDataXElement;
        }

        /// <summary>
        /// Adds one tax-account row per item, numbered from 1 in list order to line up with the
        /// product rows. The ids are read from the items as they are at call time. If the ledger
        /// method has already run, the service-tax and cess ids hold the contra-account default
        /// where they were missing; the VAT and CST ids never receive that default.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultipleForSI(List<ImportAutoSparesBodyData> filterList)
        {
            XElement bodyTaxDataXElement = new XElement("BodyTaxAccounts");
            int rno = 0;
            foreach (ImportAutoSparesBodyData item in filterList)
            {
                rno++;
                XElement xElement = new XElement("BodyTaxAccountsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", rno),
                                        new XAttribute("VATAccountId", item.VATAccountId),
                                        new XAttribute("CSTAccountId", item.CSTAccountId),
                                        new XAttribute("STAccountId", item.STAccountId),
                                        new XAttribute("BEDAccountId", 0),
                                        new XAttribute("EdCessAccountId", item.EdCessAccountId),
                                        new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId));
                bodyTaxDataXElement.Add(xElement);
            }
            return bodyTaxDataXElement;
        }

        #endregion

    }
}
