/*
 * Builds the XML fragments (Products, StockLedger, StockValuation, Pending and PendingSetoff) that
 * a medicines-return save sends as data, in two variants: one for stock transfers and one for
 * deliveries and import saves. Each method walks the body rows, numbers them from 1 as RNo, and
 * takes header values such as branch, location, bins and currency from _headerData. Stock rows are
 * built through VoucherDataHelper. The transfer methods take transId as a parameter and always tag
 * rows with the SalesReturns menu item, while the other methods read _menuItemId and _transId from
 * the instance. The pending methods advance the shared _pendingId counter, so the order in which
 * they are called decides which ids each record gets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.HospitalManagementModel
{
 public    partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Only the first Count - 1 rows are written, because the guard stops once rNo reaches
        /// Count - 1; with 3 rows, rows 1 and 2 are emitted and the third is left out, and an empty
        /// or one-row source gives an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(Int64 transId, ObservableCollection<HSPMedicinesReturnsNewBodyData> dataSource)
        {
            XElement xElement = new XElement("Products");

            int rNo = 0;
            foreach (var item in dataSource)
            {
                if (rNo < dataSource.Count - 1)
                {
                    rNo = rNo + 1;
                    // Writes the row number back onto the body item, so the caller's collection is
                    // changed as well as the XML.
                    item.RNo = rNo;
                    // Only product, unit, quantity, conversion factor, MRP, rate, gross, cess,
                    // executive, line info, size, colour and the first narration come from the
                    // row; the division comes from the header and almost every other tax and
                    // dimension field is fixed at zero or empty.
                    var xe1 = new XElement("ProductsData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesReturns)),
                        new XAttribute("TransId", transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("CF", item.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", 0.0),
                        new XAttribute("Disc", 0.0),
                        new XAttribute("AddlDiscRate", 0.0),
                        new XAttribute("AddlDisc", 0.0),
                        new XAttribute("GrossMinusDisc", 0.0),
                        new XAttribute("AssVal", 0.0),
                        new XAttribute("ServiceTaxRate", 0.0),
                        new XAttribute("ServiceTax", 0.0),
                        new XAttribute("BEDRate", 0.0),
                        new XAttribute("BED", 0.0),
                        new XAttribute("EdCessRate", item.CessRate),
                        new XAttribute("EdCess", item.Cess),
                        new XAttribute("SHEdCessRate", 0.0),
                        new XAttribute("SHEdCess", 0.0),
                        new XAttribute("CSTRate", 0.0),
                        new XAttribute("CST", 0.0),
                        new XAttribute("VATRate", 0.0),
                        new XAttribute("VAT", 0.0),
                        new XAttribute("Net", 0.0),
                        new XAttribute("ExecutiveId", item.Executive.Id),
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
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("Narration1", item.Narration1),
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
                        new XAttribute("UPLUG", 0));
                    xElement.Add(xe1);
                }
            }
            return xElement;
        }

        /// <summary>
        /// Applies the same skip-the-last-row rule as the products builder, so the RNo values here
        /// match the ones written there for the same source.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForStockTransfers(Int64 transId, CommonMstData bin, ObservableCollection<HSPMedicinesReturnsNewBodyData> dataSource)
        {
            XElement xElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var item in dataSource)
            {
                if (rNo < dataSource.Count - 1)
                {
                    rNo = rNo + 1;
                    // The first entry puts the quantity and gross in the later pair of amount
                    // arguments against the header storage bin.
                    var xe1 = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(MenuItemId.SalesReturns),
                        transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, 0, 0, item.Qty, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty);

                    // The second entry puts the same quantity and gross in the earlier pair of
                    // amount arguments against the bin passed in, so one row moves stock between
                    // the two bins under a single RNo.
                    var xe2 = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(MenuItemId.SalesReturns),
                        transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, item.Qty, item.Gross, 0, 0, item.Size.Id, item.Color.Id, bin.Id, 0, string.Empty);
                     
                    xElement.Add(xe1, xe2);
                }
            }
            return xElement;
        }

        /// <summary>
        /// Every row gets a fresh pending id from the shared counter; if _pendingId is 10 and three
        /// rows are passed, they get ids 11, 12 and 13 and the field is left at 13.
        /// </summary>
        public XElement GetPendingDataXElementForDeliveries(PendingType pendingType,
            List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("Pending");
            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo = rNo + 1;
                _pendingId = _pendingId + 1;
                // The base id is each row's own party, and the pending value is the quantity in
                // base units.
                XElement xElem = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", rNo), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.Id), new XAttribute("PendingBaseId", item.Party.Id), new XAttribute("PendingItemId", item.Product.Id), new XAttribute("PendingValue", item.QtyInBase), new XAttribute("PendingToBranchId", 0));
                xElement.Add(xElem);
            }
            return xElement;
        }

        public XElement GetPendingSetoffDataXElementMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo = rNo + 1;
                // Lines with no linked open item are skipped, yet rNo still advances for them.
                // Every setoff is written with the RNo of its line.
                if (item.PendingId > 0)
                {
                    // The setoff points at the row's existing PendingId and reduces it by the
                    // row's base quantity.
                    XElement xElem = new XElement("PendingSetoffData", new XAttribute("PendingId", item.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", item.QtyInBase));
                    xElement.Add(xElem);
                }
            }
            return xElement;
        }

        /// <summary>
        /// The guard rNo &lt; Count is true on every pass, because rNo is at most Count - 1 before
        /// it is incremented, so every row advances rNo.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveries(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var item in filterList)
            {
                if (rNo < filterList.Count)
                {
                    rNo = rNo + 1;
                    // Rows of the PackingTDCInput pending type produce no ledger entry, but they
                    // still take their RNo, so the remaining entries keep their row positions.
                    if (item.PendingTypeId != Convert.ToInt32(PendingType.PackingTDCInput))
                    {
                        // Uses the header date in yyyyMMdd form and the header storage bin, with
                        // the base quantity and gross in the later pair of amount arguments.
                        var xe1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                            _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                            _headerData.Location.Id,
                            item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id,
                            _headerData.StorageBin.Id, 0, string.Empty);
                        xElement.Add(xe1);
                    }
                }
            }
            return xElement;
        }

        /// <summary>
        /// Unlike the deliveries version, each entry takes its date from the row rather than from
        /// the header, and its amount from AssVal.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveriesForImportSave(
            List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo = rNo + 1;
                if (item.PendingTypeId != Convert.ToInt32(PendingType.PackingTDCInput))
                {
                    // The accepted quantity is posted against the header storage bin.
                    var xe1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                        _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id,
                        _headerData.Location.Id,
                        item.Product.Id, 0, 0, item.AcceptedQty, item.AssVal, item.Size.Id, item.Color.Id,
                        _headerData.StorageBin.Id, 0, string.Empty);
                    xElement.Add(xe1);
                    // A rejected quantity adds a second entry with the same RNo against the
                    // header's rejected bin; a row with 8 accepted and 2 rejected yields two
                    // entries, while one with 0 rejected yields only the first.
                    if (item.RejectedQty > decimal.Zero)
                    {
                        var xe2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                            _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id,
                            _headerData.Location.Id,
                            item.Product.Id, 0, 0, item.RejectedQty, item.AssVal, item.Size.Id, item.Color.Id,
                            _headerData.RejectedBin.Id, 0, string.Empty);
                        xElement.Add(xe2);
                    }
                }
            }
            return xElement;
        }

        /// <summary>
        /// Every row is written with no pending-type filter, and the base quantity and AssVal go in
        /// the earlier pair of amount arguments, opposite to the delivery builders.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputImportSave(
           List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo = rNo + 1;
                var xe1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                    _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id,
                    _headerData.Location.Id,
                    item.Product.Id, item.QtyInBase, item.AssVal, 0, 0, item.Size.Id, item.Color.Id,
                    _headerData.StorageBin.Id, 0, string.Empty);
                xElement.Add(xe1);
            }
            return xElement;
        }

        public XElement GetStockValuationDataXElementRowWiseForInput(
           List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("StockValuation");

            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo = rNo + 1;
                // The third amount is AssVal times the header exchange rate; an AssVal of 100 at a
                // rate of 1.5 gives 150, and the currency id and rate are passed alongside.
                var xe1 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                    _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                    item.Product.Id, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, 0, 0, 0,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                xElement.Add(xe1);
            }
            return xElement;
        }

        /// <summary>
        /// A row is set off only if it has a pending type, that type is neither PackingTDCInputMain
        /// nor PackingTDCInputAdditional, and its base quantity is above zero.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var item in filterList)
            {
                if ((item.PendingTypeId > 0) && ((!item.PendingTypeId.Equals(Convert.ToInt32(PendingType.PackingTDCInputMain))) && (!item.PendingTypeId.Equals(Convert.ToInt32(PendingType.PackingTDCInputAdditional)))) && item.QtyInBase > decimal.Zero)
                {
                    // Unlike the setoff builder above, rNo advances only for written rows, so RNo
                    // counts setoffs rather than grid positions; rows of type 0, valid and valid
                    // give RNo 1 and 2.
                    rNo = rNo + 1;
                    XElement xElem = new XElement("PendingSetoffData", new XAttribute("PendingId", item.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", item.QtyInBase));
                    xElement.Add(xElem);
                }
            }
            return xElement;
        }

        public XElement GetPendingDataXElementForImportSave(PendingType pendingType, List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("Pending");
            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo = rNo + 1;
                // A row that already carries a BodyPendingId keeps it; only rows with 0 take the
                // next id from the shared counter, so the counter advances once per new row.
                var pendingId = 0L;
                if (item.BodyPendingId == 0)
                {
                    _pendingId = _pendingId + 1;
                    pendingId = _pendingId;
                }
                else
                    pendingId = item.BodyPendingId;

                // The base id is always the first row's party, not the party of each row; an empty
                // list skips the loop, so that index is never reached.
                XElement xElem = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", pendingId), new XAttribute("RNo", rNo), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.Id), new XAttribute("PendingBaseId", filterList[0].Party.Id), new XAttribute("PendingItemId", item.Product.Id), new XAttribute("PendingValue", item.QtyInBase), new XAttribute("PendingToBranchId", 0));
                xElement.Add(xElem);
            }
            return xElement;
        }

        /// <summary>
        /// Writes at most one pending record for the whole bill, and only when the header party is
        /// not typed as Customer, Vendor or CreditorLiabilities; otherwise the Pending element
        /// comes back empty.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesReturnsForImportSave(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement xElement = new XElement("Pending");
            // The type check uses the header party, while the record written below takes its base
            // id from the first row's party.
            var partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if ((!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Customer))) && (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Vendor))) && (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.CreditorLiabilities))))
            {
                // Net values are summed and rounded to a whole amount with midpoint values rounded
                // away from zero, so 1234.5 becomes 1235 and -2.5 becomes -3.
                var billAmount = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);

                // Advances the shared counter only when the record is written.
                _pendingId = _pendingId + 1;
                // The record uses RNo 1 and item id 0 and stores the absolute bill amount, so a
                // negative total of -3 is stored as 3; filterList must hold at least one row when
                // this branch runs.
                XElement xElem = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", 1), new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.SalesReturns)), new XAttribute("PendingBranchId", _headerData.Branch.Id), new XAttribute("PendingBaseId", filterList[0].Party.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", Math.Abs(billAmount)), new XAttribute("PendingToBranchId", 0));
                xElement.Add(xElem);
            }
            return xElement;
        }
    }
}
