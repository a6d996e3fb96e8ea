/*
 * Builds the XML fragments that this view model sends when saving stock transfers, deliveries and
 * imported documents: payment account rows, transfer headers, product rows, stock ledger and stock
 * valuation rows, and pending and pending set-off rows. Each method creates one root element, adds
 * one child per qualifying body row, and returns the root; with no qualifying rows the root comes
 * back empty. Rows are numbered from 1 by a local counter written as RNo or passed on as the row
 * number. Most methods read the shared _headerData, _menuItemId and _transId, and the two pending
 * builders advance the shared _pendingId counter, so the ids they hand out depend on how many rows
 * earlier calls have already numbered.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;

namespace PrivoLia.TransactionsModel
{
    #region SalesInvoicesViewModel
    public partial class SalesInvoicesViewModel
    {
        #region SIImportSaveXElement
        /// <summary>
        /// Returns an "Accounts" element with one row per payment whose RefBillNo equals that of
        /// the first body row and whose account Id is above zero. filterList must hold at least one
        /// item, because its first element supplies both the bill number and the party for every
        /// row.
        /// </summary>
        public XElement GetPaymentsDataXElementForSIImportSave(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlPaysData = new XElement("Accounts");
            // Payments without a real account (Id 0 or below) are dropped here, so they never
            // reach the account rows or use up a row number.
            List<PaymentsData> invPaysDataList = (from x in _paymentsDataSource where x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0 select x).ToList<PaymentsData>();
            if (invPaysDataList != null && invPaysDataList.Count > 0)
            {
                // Row numbers count only matching payments, so three matches are numbered 1, 2 and
                // 3 whatever their order in _paymentsDataSource.
                int csiPays = 0;
                foreach (PaymentsData invPaysData in invPaysDataList)
                {
                    csiPays++;
                    // The positional arguments follow vdh.GetAccountsDataXElement's signature; the
                    // payment Amount is passed in two positions, and the instrument fields and
                    // AmountInCC are copied from the payment unchanged.
                    XElement xmlData = vdh.GetAccountsDataXElement(_menuItemId, _transId, csiPays, filterList[0].Party.Id, invPaysData.Account.Id, invPaysData.Amount, 0, 0, 0, 0, invPaysData.Amount, invPaysData.Executive.Id, 0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, invPaysData.LineInfo, string.Empty, 0, invPaysData.InstrumentType, invPaysData.InstrumentNo, invPaysData.InstrumentDate, invPaysData.InstrumentDetails, 0, 0, invPaysData.AmountInCC, 0, 0);
                    xmlPaysData.Add(xmlData);
                }
            }

            return xmlPaysData;
        }
        #endregion

        #region StockTransferSaveXElement
        /// <summary>
        /// Builds the stock transfer "Header" element with a single "HeaderData" child. The
        /// MenuItemId is always the stock transfer menu item rather than _menuItemId, and transId
        /// is taken as an argument rather than read from _transId, so one invoice screen can write
        /// a separate transfer transaction.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransfer(long transId)
        {
            XElement xmlHeaders = new XElement("Header");
            // Every id, account and tax attribute not read from _headerData is written as 0 or an
            // empty string.
            XElement xmlHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelModeStockTransferInvToLoc)),
                new XAttribute("TransId", transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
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
            xmlHeaders.Add(xmlHeaderData);

            return xmlHeaders;
        }

        /// <summary>
        /// Builds the "ToLocationHeader" element for the receiving side of the transfer. The
        /// location and branch are copied from the same header as the sending side, so only the bin
        /// (bin.Id) differs between the two sides. Its transId should match the one given to
        /// GetHeaderDataXElementForStockTransfer so that both headers belong to one transaction.
        /// </summary>
        public XElement GetHeaderToLocationDataXElementForStockTransfer(long transId, CommonMstData bin)
        {
            XElement xmlToLocationHeaders = new XElement("ToLocationHeader");
            XElement xmlToLocationHeaderData = new XElement("ToLocationHeaderData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelModeStockTransferInvToLoc)),
                    new XAttribute("TransId", transId),
                    new XAttribute("RNo", 0),
                    new XAttribute("ToLocationId", _headerData.Location.Id),
                    new XAttribute("ToBranchId", _headerData.Branch.Id),
                    new XAttribute("ToBinId", bin.Id)
                    );
            xmlToLocationHeaders.Add(xmlToLocationHeaderData);
            return xmlToLocationHeaders;
        }

        /// <summary>
        /// Writes one "ProductsData" row per body row under "Products" and also stores each row's
        /// number back into data.RNo, so calling it changes the items in the source collection.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(long transId, ObservableCollection<SalesInvoicesBodyData> dataSource)
        {
            XElement xmlProducts = new XElement("Products");
            int bsi = 0;
            foreach (SalesInvoicesBodyData data in dataSource)
            {
                // The guard allows the body only while bsi is below Count - 1, so only the first
                // Count - 1 rows are written. For example, with 4 rows the rows get RNo 1, 2 and
                // 3, and the fourth is neither emitted nor given a new RNo.
                if (bsi < dataSource.Count - 1)
                {
                    bsi = bsi + 1;
                    data.RNo = bsi;

                    // Qty, CF, MRP, Rate, Gross and the cess fields come from the row. The
                    // discount, tax and Net amounts are written as 0.
                    XElement xmlProData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelModeStockTransferInvToLoc)),
                    new XAttribute("TransId", transId),
                    new XAttribute("RNo", bsi),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", data.Unit.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("CF", data.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", data.MRP),
                    new XAttribute("MRPAmount", data.MRPAmount),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", data.Gross),
                    new XAttribute("DiscRate", 0.00),
                    new XAttribute("Disc", 0.00),
                    new XAttribute("AddlDiscRate", 0.00),
                    new XAttribute("AddlDisc", 0.00),
                    new XAttribute("GrossMinusDisc", 0.00),
                    new XAttribute("AssVal", 0.00),
                    new XAttribute("ServiceTaxRate", 0.00),
                    new XAttribute("ServiceTax", 0.00),
                    new XAttribute("BEDRate", 0.00),
                    new XAttribute("BED", 0.00),
                    new XAttribute("EdCessRate", data.CessRate),
                    new XAttribute("EdCess", data.Cess),
                    new XAttribute("SHEdCessRate", 0.00),
                    new XAttribute("SHEdCess", 0.00),
                    new XAttribute("CSTRate", 0.00),
                    new XAttribute("CST", 0.00),
                    new XAttribute("VATRate", 0.00),
                    new XAttribute("VAT", 0.00),
                    new XAttribute("Net", 0.00),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", _headerData.Division.Id),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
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
                    new XAttribute("MarginRate", decimal.Zero),
                    new XAttribute("SDiscRate", decimal.Zero),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                    );
                    xmlProducts.Add(xmlProData);
                }
            }

            return xmlProducts;
        }

        /// <summary>
        /// Writes two stock ledger rows for each transferred product, one for each side of the
        /// transfer, under "StockLedger". It uses the same Count - 1 guard as the products method,
        /// so its ledger rows line up one-to-one with the RNo values written there.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForStockTransfers(long transId, CommonMstData bin, ObservableCollection<SalesInvoicesBodyData> dataSource)
        {
            XElement xmlStockLedger = new XElement("StockLedger");
            int bsi = 0;
            foreach (SalesInvoicesBodyData data in dataSource)
            {
                if (bsi < dataSource.Count - 1)
                {
                    bsi = bsi + 1;
                    // Sending side: Qty and Gross go in the later pair of quantity and value
                    // positions, the earlier pair is 0, and the bin is the header's StorageBin.
                    XElement xmlStockLedgerFas = new VoucherDataHelper().GetStockLedgerDataXElement(
                        Convert.ToInt32(MenuItemId.LandevelModeStockTransferInvToLoc), transId, bsi, _headerData.DateAsString,
                        _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0M, 0M, data.Qty,
                        data.Gross, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    // Receiving side: the mirror image of the row above. Qty and Gross move to the
                    // earlier pair, the later pair is 0, and the bin is the bin argument. Both
                    // rows share the same RNo.
                    XElement xmlStockLedgerSec = new VoucherDataHelper().GetStockLedgerDataXElement(
                        Convert.ToInt32(MenuItemId.LandevelModeStockTransferInvToLoc), transId, bsi, _headerData.DateAsString,
                        _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty,
                        data.Gross, 0M, 0M, data.Size.Id, data.Color.Id, bin.Id, 0, string.Empty, 0);
                    xmlStockLedger.Add(xmlStockLedgerFas); xmlStockLedger.Add(xmlStockLedgerSec);
                }
            }
            return xmlStockLedger;
        }
        #endregion

        #region DELIVERIES
        #region C# Functions
        #region C# DELIVERIES
        /// <summary>
        /// Creates one "PendingData" row per body row, each with a new id taken by advancing the
        /// shared _pendingId. For example, if _pendingId is 10 and there are three rows, the ids
        /// are 11, 12 and 13, and _pendingId stays at 13 for any later call. The pending base is
        /// each row's own party, and the pending value is the quantity in base units.
        /// </summary>
        public XElement GetPendingDataXElementForDeliveries(PendingType pendingType, List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlPending = new XElement("Pending");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                csi = csi + 1; _pendingId = _pendingId + 1;

                XElement xmlPendingData = new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("PendingId", _pendingId),
                new XAttribute("RNo", csi),
                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", data.Party.Id),
                new XAttribute("PendingItemId", data.Product.Id),
                new XAttribute("PendingValue", data.QtyInBase),
                new XAttribute("PendingToBranchId", 0)
                );
                xmlPending.Add(xmlPendingData);
            }
            return xmlPending;
        }

        /// <summary>
        /// Writes a set-off row only for body rows that already point at a pending entry (PendingId
        /// above 0). The counter still advances for skipped rows, so RNo keeps each row's position
        /// in the list. For example, with PendingId values 0, 5 and 7, the two set-off rows get RNo
        /// 2 and 3.
        /// </summary>
        public XElement GetPendingSetoffDataXElementMultiple(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlPendingSetOff = new XElement("PendingSetoff");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                csi = csi + 1;

                if (data.PendingId > 0)
                {
                    XElement xmlPendingSetOffData = new XElement("PendingSetoffData",
                    new XAttribute("PendingId", data.PendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", csi),
                    new XAttribute("PendingSetoffValue", data.QtyInBase)
                    );
                    xmlPendingSetOff.Add(xmlPendingSetOffData);
                }

            }
            return xmlPendingSetOff;
        }

        /// <summary>
        /// Delivery stock ledger rows: each row's base quantity and gross go in the later quantity
        /// and value positions, dated with the header date as yyyyMMdd and booked to the header's
        /// StorageBin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveries(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlStockLedger = new XElement("StockLedger");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                if (csi < filterList.Count)
                {
                    csi = csi + 1;
                    // Rows of the opening stock credit pending type get no ledger entry, but they
                    // have already used up their row number, so the RNo values that follow keep
                    // list positions.
                    if (data.PendingTypeId != Convert.ToInt32(PendingType.OpeningStockCredit))
                    {
                        XElement xmlStockLedgerTwo = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, csi,
                        _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.Gross,
                        data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        xmlStockLedger.Add(xmlStockLedgerTwo);
                    }
                }
            }
            return xmlStockLedger;
        }
        #endregion
        #endregion

        #region C# DelieveriesImportSave
        /// <summary>
        /// Import-save variant of the delivery ledger. The date comes from each row rather than the
        /// header, and the value is AssVal. Only the accepted quantity is booked to the storage
        /// bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveriesForImportSave(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlStockLedger = new XElement("StockLedger");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                csi = csi + 1;

                // Opening stock credit rows are skipped here too, and their row numbers stay
                // unused.
                if (data.PendingTypeId != Convert.ToInt32(PendingType.OpeningStockCredit))
                {
                    XElement xmlStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, csi,
                    data.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0,
                    0, data.AcceptedQty, data.AssVal, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    xmlStockLedger.Add(xmlStockLedgerData);

                    // A positive rejected quantity produces a second entry with the same RNo,
                    // booked to the header's RejectedBin instead of the storage bin. So a row with
                    // 8 accepted and 2 rejected gives two entries, for 8 and for 2.
                    if (data.RejectedQty > 0)
                    {
                        XElement xmlStockLedgerTwo = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, csi,
                        data.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0,
                        0, data.RejectedQty, data.AssVal, data.Size.Id, data.Color.Id, _headerData.RejectedBin.Id, 0, string.Empty, 0);
                        xmlStockLedger.Add(xmlStockLedgerTwo);
                    }
                }

            }
            return xmlStockLedger;
        }


        /// <summary>
        /// Writes one ledger row per body row with no type filter. QtyInBase and AssVal go in the
        /// earlier quantity and value positions, the opposite of the delivery methods, which use
        /// the later pair.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputImportSave(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlStockLedger = new XElement("StockLedger");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                csi = csi + 1;
                XElement xmlStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, csi,
                    data.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id,
                    data.QtyInBase, data.AssVal, 0, 0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xmlStockLedger.Add(xmlStockLedgerData);

            }
            return xmlStockLedger;
        }
        #endregion

        #region C# StockValuationData

        /// <summary>
        /// Adds one valuation row per body row. AssVal is passed both as it is and converted by the
        /// header exchange rate, so with AssVal 100 and a rate of 3.5 the second value is 350. The
        /// header currency and rate are also passed along.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlStockValuation = new XElement("StockValuation");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                csi = csi + 1;
                XElement xmlStockValuationData = new VoucherDataHelper().GetStockValuationDataXElement(
                    _menuItemId, _transId, csi, _headerData.DateAsString,
                    _headerData.StorageBin.Id, data.Product.Id, data.QtyInBase,
                    data.AssVal, data.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                xmlStockValuation.Add(xmlStockValuationData);

            }
            return xmlStockValuation;
        }
        #endregion

        #region C# PendingSetoffDataForImportSave
        /// <summary>
        /// Writes set-off rows only for rows that have a positive pending type that is neither
        /// input credit nor invoice note, and a positive base quantity. The counter advances only
        /// for rows that are written, so RNo runs 1, 2, 3 and so on without gaps, unlike
        /// GetPendingSetoffDataXElementMultiple.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlPendingSetOff = new XElement("PendingSetoff");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                if (data.PendingTypeId > 0 && !data.PendingTypeId.Equals(Convert.ToInt32(PendingType.InputCredit)) &&
                !data.PendingTypeId.Equals(Convert.ToInt32(PendingType.InvoiceNote)) && data.QtyInBase > 0)
                {
                    csi = csi + 1;
                    XElement xmlPendingSetOffData = new XElement("PendingSetoffData",
                     new XAttribute("PendingId", data.PendingId),
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", csi),
                     new XAttribute("PendingSetoffValue", data.QtyInBase)
                     );
                    xmlPendingSetOff.Add(xmlPendingSetOffData);
                }

            }
            return xmlPendingSetOff;
        }
        #endregion

        #region C# PendingDataForImportSave
        /// <summary>
        /// Import-save pending rows. A row that already carries a BodyPendingId keeps that id, and
        /// only rows with 0 take a new id from the shared _pendingId counter. For example, with
        /// _pendingId at 20 and BodyPendingId values 0, 15 and 0, the ids are 21, 15 and 22.
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(PendingType pendingType, List<SalesInvoicesBodyData> filterList)
        {
            XElement xmlPending = new XElement("Pending");
            int csi = 0;
            foreach (SalesInvoicesBodyData data in filterList)
            {
                csi = csi + 1;
                long pendingId = 0;
                if (data.BodyPendingId == 0)
                {
                    _pendingId = _pendingId + 1;
                    pendingId = _pendingId;
                }
                else
                    pendingId = data.BodyPendingId;

                XElement xmlPendingData = new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("PendingId", pendingId),
                new XAttribute("RNo", csi),
                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", filterList[0].Party.Id),
                new XAttribute("PendingItemId", data.Product.Id),
                new XAttribute("PendingValue", data.QtyInBase),
                new XAttribute("PendingToBranchId", 0)
                );
                xmlPending.Add(xmlPendingData);
            }
            return xmlPending;
        }
        #endregion
        #endregion
    }
    #endregion
}
