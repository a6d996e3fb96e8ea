/*
 * Turns the view model's header, body, footer, accessory and bill-adjustment data into XML
 * fragments for a vehicle sales voucher. Each method builds a new root element (Products, Pending,
 * PendingSetoff, StockLedger, Summary, VehicleChassis, PrimaryKey or AutoChassisNoInfo) with one
 * child per qualifying row, and each child carries _menuItemId. The two pending-entry methods
 * share the _pendingId field and each advances it, so the order in which they are called decides
 * which ids each fragment gets. Row coverage is not uniform: some methods leave out the final body
 * row and others include every row.
 */
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using BrivaVio;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class AutoSalesViewModel
    {
        /// <summary>
        /// Builds one ProductsData element per body row for a vehicle-booking cancellation. The
        /// guard never stops the loop, because rNo is compared before it is incremented: with three
        /// rows it reads 0, 1 and 2, and all three rows are emitted as RNo 1, 2 and 3.
        /// </summary>
        public XElement GetBodyDataXElementForVehicleBookingsCancellation()
        {
            int rNo = 0; XElement xElementProductsData = new XElement("Products");

            foreach (AutoSalesBodyData t in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    // The 1-based row number is also written back onto each body row's RNo, so
                    // building this XML changes the body collection.
                    rNo++; t.RNo = rNo;

                    // Most values come from the body row and the header. Unit, conversion factor,
                    // free quantity and several tax and dimension attributes are fixed constants.
                    // The date attributes take the current clock time when the element is built.
                    XElement xElementProduct = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingId", t.PendingId), new XAttribute("ProductId", t.VehicleModel.Id), new XAttribute("ContraAccountId", t.ContraAccount.BaseData.Id), new XAttribute("UnitId", 10010100000052), new XAttribute("Qty", t.Qty), new XAttribute("QtyInBase", t.QtyInBase), new XAttribute("CF", 1), new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0), new XAttribute("MRP", t.MRP), new XAttribute("MRPAmount", 0), new XAttribute("Rate", t.Rate), new XAttribute("Gross", t.Gross), new XAttribute("DiscRate", t.DiscRate), new XAttribute("Disc", t.Disc), new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0), new XAttribute("GrossMinusDisc", t.GrossMinusDisc), new XAttribute("AssVal", t.AssVal), new XAttribute("ServiceTaxRate", t.STRate), new XAttribute("ServiceTax", t.ST), new XAttribute("BEDRate", 0), new XAttribute("BED", 0), new XAttribute("EdCessRate", t.CessRate), new XAttribute("EdCess", t.Cess), new XAttribute("SHEdCessRate", 0), new XAttribute("SHEdCess", 0), new XAttribute("CSTRate", t.CSTRate), new XAttribute("CST", t.CST), new XAttribute("VATRate", t.VATRate), new XAttribute("VAT", t.VAT), new XAttribute("Net", t.Net), new XAttribute("LocationId", _headerData.Location.Id), new XAttribute("WarehouseId", 0), new XAttribute("AgentId", _headerData.Agent.Id), new XAttribute("TransporterId", _headerData.Transporter.Id), new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", _headerData.StorageBin.Id), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("LineInfo", t.LineInfo), new XAttribute("SizeId", t.Size.Id), new XAttribute("ColorId", t.Color.Id), new XAttribute("DueDate", DateTime.Now), new XAttribute("Narration1", t.Narration), new XAttribute("Narration2", string.Empty), new XAttribute("Narration3", string.Empty), new XAttribute("Narration4", string.Empty), new XAttribute("Narration5", string.Empty), new XAttribute("Date1", DateTime.Now), new XAttribute("Date2", DateTime.Now), new XAttribute("Date3", DateTime.Now), new XAttribute("CustomsDutyRate", decimal.Zero), new XAttribute("CustomsDuty", decimal.Zero), new XAttribute("AddlDutyRate", decimal.Zero), new XAttribute("AddlDuty", decimal.Zero), new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", decimal.Zero), new XAttribute("SDiscRate", decimal.Zero), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));

                    xElementProductsData.Add(xElementProduct);
                }
            }
            return xElementProductsData;
        }

        /// <summary>
        /// Emits one PendingData element for every body row except the last. The guard rNo &lt;
        /// Count - 1 is checked before the increment: with three rows, rows 1 and 2 are emitted and
        /// the third is skipped. A collection that is empty or holds one row produces no elements.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            XElement xElementPendingData = new XElement("Pending"); int rNo = 0;

            foreach (AutoSalesBodyData vehicleModel in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // _pendingId is a field, not a local, so each emitted row takes the next id
                    // after whatever earlier calls left behind.
                    // GetPendingAdvanceAmountDataXElement advances the same counter.
                    rNo++; _pendingId++;

                    // The pendingType enum is cast to int to give PendingTypeId. The pending value
                    // is the row's quantity, keyed to the header branch, the party and the vehicle
                    // model.
                    XElement xElementPending = new XElement("PendingData", new XAttribute("PendingId", _pendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id), new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id), new XAttribute("PendingItemId", vehicleModel.VehicleModel.Id), new XAttribute("PendingValue", vehicleModel.Qty), new XAttribute("PendingToBranchId", 0));

                    xElementPendingData.Add(xElementPending);
                }
            }
            return xElementPendingData;
        }

        /// <summary>
        /// Produces at most one PendingData element, recording the footer's advance amount. It
        /// returns an empty Pending root when the party is a sundry debtor or creditor, or when the
        /// advance is zero.
        /// </summary>
        public XElement GetPendingAdvanceAmountDataXElement()
        {
            XElement xElementPendingData = new XElement("Pending");

            // The party record is looked up in PartyList by the header's party id, and its TypeId
            // decides whether an advance entry is written at all.
            PartyMstData partyMstData = lh.GetPartyMstDataByGivenList(_headerData.Party.BaseData.Id, PartyList);

            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.SUNDRYDEBTORS)) && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.SUNDRYCREDITORS)))
            {
                if (_footerData.AdvAmount != decimal.Zero)
                {
                    int pendingTypeId = 0;

                    // The sign chooses the type: an advance of 5000 becomes SALES_ADVANCE and one
                    // of -5000 becomes PURCHASE_ADVANCE. PendingValue keeps the amount with its
                    // sign as given.
                    if (_footerData.AdvAmount > decimal.Zero)
                    {
                        //Customer Advance
                        pendingTypeId = Convert.ToInt32(PendingType.SALES_ADVANCE);
                    }
                    else
                    {
                        //Vendor Advance
                        pendingTypeId = Convert.ToInt32(PendingType.PURCHASE_ADVANCE);
                    }

                    // This advances the same shared counter as GetPendingDataXElement, so the
                    // advance entry's id depends on how many rows that method has already
                    // numbered.
                    _pendingId++;

                    // The entry is not tied to a body row: RNo is fixed at 1 and PendingItemId at
                    // 0.
                    XElement xElementPending = new XElement("PendingData", new XAttribute("PendingId", _pendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", 1), new XAttribute("PendingTypeId", pendingTypeId), new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id), new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", _footerData.AdvAmount), new XAttribute("PendingToBranchId", 0));

                    xElementPendingData.Add(xElementPending);
                }
            }
            return xElementPendingData;
        }

        /// <summary>
        /// Builds setoff entries that consume existing pending records, first from body rows and
        /// then from bill adjustments, all under one PendingSetoff root.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xElementPendingSetoffData = new XElement("PendingSetoff"); int rNo = 0;

            foreach (var vehicleModel in _bodyDataSource)
            {
                // Only rows that came from a pending record (PendingTypeId above zero) and have a
                // positive quantity are set off. They reference the row's own PendingId, not the
                // _pendingId counter, and use Qty as the setoff value.
                if (vehicleModel.PendingTypeId > 0 && vehicleModel.Qty > 0)
                {
                    rNo++;

                    XElement xElementPendingSetoff = new XElement("PendingSetoffData", new XAttribute("PendingId", vehicleModel.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", vehicleModel.Qty));

                    xElementPendingSetoffData.Add(xElementPendingSetoff);
                }
            }

            // Bill rows are numbered by a separate counter that starts again at 1, so RNo values
            // can repeat. Two qualifying body rows and one adjusted bill give RNo 1, 2 and then 1.
            int rowNo = 0;

            foreach (var bill in _billsAdjustmentsDataSource)
            {
                // Bills with a zero or negative adjustment are skipped.
                if (bill.Adjustments > decimal.Zero)
                {
                    rowNo++;

                    XElement xElementPendingSetoff = new XElement("PendingSetoffData", new XAttribute("PendingId", bill.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rowNo), new XAttribute("PendingSetoffValue", bill.Adjustments));

                    xElementPendingSetoffData.Add(xElementPendingSetoff);
                }
            }
            return xElementPendingSetoffData;
        }

        /// <summary>
        /// Builds outgoing stock ledger entries through VoucherDataHelper, first for vehicle rows
        /// and then for accessory rows, all in one StockLedger root.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement xElementStockLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (AutoSalesBodyData vehicleStock in _bodyDataSource)
            {
                rNo++;
                // rNo is incremented before the comparison, so the last row fails rNo < Count:
                // with three rows only rows 1 and 2 are considered.
                if (rNo < _bodyDataSource.Count)
                {
                    // Booking rows produce no stock entry, but they have already taken a row
                    // number, so RNo stays equal to the row's position. With four rows where row 2
                    // is a booking, the entries carry RNo 1 and 3.
                    if (vehicleStock.PendingTypeId != Convert.ToInt32(PendingType.VEHICLE_BOOKINGS))
                    {
                        // Qty and Gross go into the two arguments that follow a pair of zeros. The
                        // input method fills the opposite pair and uses QtyInBase rather than Qty.
                        XElement xElementStockLedgerKeepSalesProductsData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Location.Id, vehicleStock.VehicleModel.Id, decimal.Zero, decimal.Zero, vehicleStock.Qty, vehicleStock.Gross, vehicleStock.Size.Id, vehicleStock.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                        xElementStockLedgerData.Add(xElementStockLedgerKeepSalesProductsData);
                    }
                }
            }

            int accRNo = 0;

            // The accessory part is skipped when that collection is null or empty.
            if (_autoBodyDataSource != null && _autoBodyDataSource.Count > 0)
            {
                foreach (var vehicleStock in _autoBodyDataSource)
                {
                    accRNo++;
                    // The same increment-then-compare rule leaves out the last accessory row, and
                    // numbering restarts at 1, apart from the vehicle rows. Size and colour are
                    // passed as 0, the accessory's narration is passed, and the final argument is
                    // 1 where vehicle rows pass 0.
                    if (accRNo < _autoBodyDataSource.Count)
                    {
                        // The row number passed here is accRNo, so each accessory entry carries
                        // its own row number.
                        XElement xElementStockLedgerKeepSalesProductsData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, accRNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Location.Id, vehicleStock.Product.BaseData.Id, decimal.Zero, decimal.Zero, vehicleStock.Qty, vehicleStock.Gross, 0, 0, _headerData.StorageBin.Id, 0, vehicleStock.Narration, 1);

                        xElementStockLedgerData.Add(xElementStockLedgerKeepSalesProductsData);
                    }
                }
            }

            return xElementStockLedgerData;
        }


        /// <summary>
        /// Builds incoming stock ledger entries for body rows, without the booking filter used by
        /// the output method. The guard is checked before the increment, so the last row is left
        /// out: three rows give RNo 1 and 2.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement xElementStockLedgerData = new XElement("StockLedger");

            int rNo = 0;

            foreach (AutoSalesBodyData vehicleStock in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // QtyInBase and Gross fill the argument slots that the output method leaves at
                    // zero, and the outgoing pair is passed as zeros.
                    XElement xElementStockLedgerKeepSalesProductsData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Location.Id, vehicleStock.VehicleModel.Id, vehicleStock.QtyInBase, vehicleStock.Gross, decimal.Zero, decimal.Zero, vehicleStock.Size.Id, vehicleStock.Color.Id,  _headerData.StorageBin.Id, 0, string.Empty, 0);

                    xElementStockLedgerData.Add(xElementStockLedgerKeepSalesProductsData);
                }
            }
            return xElementStockLedgerData;
        }

        /// <summary>
        /// Returns a Summary root holding a single SummaryData element that combines the vehicle
        /// footer totals with the accessory footer totals.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement xElementSummary = new XElement("Summary");

            // Most totals add _footerData and _autoFooterData together; a vehicle Gross of 100000
            // plus an accessory Gross of 5000 gives 105000. QtyInBase repeats the Qty sum, and
            // AddlDisc carries the header's financer amount. EdCess, charges, deductions,
            // round-off, bill value, adjusted, payment, balance and bill discount come from
            // _footerData alone.
            XElement xElementSummaryData = new XElement("SummaryData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Qty", _footerData.Qty + _autoFooterData.Qty), new XAttribute("QtyInBase", _footerData.Qty + _autoFooterData.Qty), new XAttribute("Gross", _footerData.Gross + _autoFooterData.Gross), new XAttribute("Disc", _footerData.Disc + _autoFooterData.Disc), new XAttribute("AddlDisc", _headerData.FinancerAmount), new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc + _autoFooterData.GrossMinusDisc), new XAttribute("AssVal", _footerData.AssVal + _autoFooterData.AssVal), new XAttribute("ServiceTax", _footerData.ST + _autoFooterData.ST), new XAttribute("BED", decimal.Zero), new XAttribute("EdCess", _footerData.Cess), new XAttribute("SHEdCess", decimal.Zero), new XAttribute("CST", _footerData.CST + _autoFooterData.CST), new XAttribute("VAT", _footerData.VAT + _autoFooterData.VAT), new XAttribute("AddlVAT", decimal.Zero), new XAttribute("Net", _footerData.Net + _autoFooterData.Net), new XAttribute("Charges", _footerData.Charges), new XAttribute("Deductions", _footerData.Deductions), new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id), new XAttribute("Roundoff", _footerData.Roundoff), new XAttribute("BillValue", _footerData.BillValue), new XAttribute("Adjusted", _footerData.Adjusted), new XAttribute("Payment", _footerData.Payments), new XAttribute("Balance", _footerData.Balance), new XAttribute("BillDiscRate", _footerData.BillDiscRate), new XAttribute("BillDisc",_footerData.BillDisc), new XAttribute("TDS", decimal.Zero), new XAttribute("OtherCosts", decimal.Zero));

            xElementSummary.Add(xElementSummaryData);

            return xElementSummary;
        }

        /// <summary>
        /// Emits one VehicleChassisData element per chassis entry of every body row except the
        /// last. RefRowNo is the body row number and RNo restarts at 1 for each row. If row 1 has
        /// two chassis, row 2 has one and row 3 is skipped, the pairs are (1,1), (1,2) and (2,1).
        /// </summary>
        public XElement GetProductChassisDataXElement()
        {
            XElement xElementProductChassis = new XElement("VehicleChassis");

            int refRowNo = 0;
            foreach (var vehicleModel in _bodyDataSource)
            {
                if (refRowNo < _bodyDataSource.Count - 1)
                {
                    refRowNo++; int rNo = 0;

                    foreach (var item in vehicleModel.ChassisDataSource)
                    {
                        rNo++;

                        // Each chassis line counts as one unit issued and none received.
                        // AgainstTransId carries the chassis entry's own source transaction.
                        XElement xElementProductChassisData = new XElement("VehicleChassisData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RefRowNo", refRowNo), new XAttribute("RNo", rNo), new XAttribute("ProductId", vehicleModel.VehicleModel.Id), new XAttribute("SerialNo", item.ChassisNo), new XAttribute("ReceivedQty", 0), new XAttribute("IssuedQty", 1), new XAttribute("AgainstTransId", item.AgainstTransId));

                        xElementProductChassis.Add(xElementProductChassisData);
                    }
                }
            }
            return xElementProductChassis;
        }


        /// <summary>
        /// Walks the body rows and chassis entries exactly as GetProductChassisDataXElement does,
        /// again skipping the last body row. TransId here is the chassis entry's AgainstTransId
        /// rather than the current _transId, and ReferenceNo is the chassis number. There is no
        /// RefRowNo, so RNo restarts for each body row and can repeat.
        /// </summary>
        public XElement GetPrimaryKeyDataXElement()
        {
            XElement xElementPrimaryKey = new XElement("PrimaryKey");

            int refRowNo = 0;
            foreach (var vehicleModel in _bodyDataSource)
            {
                if (refRowNo < _bodyDataSource.Count - 1)
                {
                    refRowNo++; int rNo = 0;

                    foreach (var item in vehicleModel.ChassisDataSource)
                    {
                        rNo++;

                        XElement xElementPrimaryKeyData = new XElement("PrimaryKeyData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", item.AgainstTransId), new XAttribute("RNo", rNo), new XAttribute("ReferenceNo", item.ChassisNo));

                        xElementPrimaryKey.Add(xElementPrimaryKeyData);
                    }
                }
            }
            return xElementPrimaryKey;
        }

        // To Get Auto Engine/ VIN No Info Data XElement
        public XElement GetAutoChassisNoInfoDataXElement()
        {
            // Unlike the chassis and primary-key methods, refRNo is incremented before the check
            // against <= Count, which every row passes, so the last body row is included too.
            // Three rows give RefRNo 1, 2 and 3.
            XElement xElementAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int refRNo = 0;
            foreach (var vehicleModel in _bodyDataSource)
            {
                refRNo++;

                if (refRNo <= _bodyDataSource.Count)
                {
                    int rNo = 0;

                    foreach (var item in vehicleModel.ChassisDataSource)
                    {
                        rNo++;

                        // Copies the full engine, key, battery, wheel and manufacturing details of
                        // each chassis entry. Each line is marked as one unit issued, and the bin
                        // comes from the header's storage bin.
                        XElement xElementAutoChassisNoInfoData = new XElement("AutoChassisNoInfoData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RefRNo", refRNo), new XAttribute("RNo", rNo), new XAttribute("ModelId", vehicleModel.VehicleModel.Id), new XAttribute("ChassisNo", item.ChassisNo), new XAttribute("EngNo", item.EngineNo), new XAttribute("KeyNo", item.KeyNo), new XAttribute("ManufacturingDate", item.ManufacturingDateAsyyyyMMdd), new XAttribute("BatteryNo", item.BatteryNo), new XAttribute("BatteryMake", item.BatteryMake), new XAttribute("WheelType", item.WheelType), new XAttribute("Disc", item.Disc), new XAttribute("AutoStart", item.AutoStart), new XAttribute("ReceivedQty", 0), new XAttribute("IssuedQty", 1), new XAttribute("AgainstTransId", item.AgainstTransId), new XAttribute("Narration", item.Narration),new XAttribute("BinId",_headerData.StorageBin.Id));

                        xElementAutoChassisNoInfo.Add(xElementAutoChassisNoInfoData);
                    }
                }
            }
            return xElementAutoChassisNoInfo;
        }

        // (For SAleRetrun Vouchers) To Get Auto Engine/ VIN No Info Data XElement
        public XElement GetAutoChassisNoInfoDataXElementForSaleReturns()
        {
            // Walks the rows and writes the same fields as GetAutoChassisNoInfoDataXElement,
            // including every body row.
            XElement xElementAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int refRNo = 0;
            foreach (var vehicleModel in _bodyDataSource)
            {
                refRNo++;

                if (refRNo <= _bodyDataSource.Count)
                {
                    int rNo = 0;

                    foreach (var item in vehicleModel.ChassisDataSource)
                    {
                        rNo++;

                        // The only difference from the sales version is that the quantities are
                        // reversed: ReceivedQty 1 and IssuedQty 0, so each chassis line is
                        // recorded as a unit coming back in.
                        XElement xElementAutoChassisNoInfoData = new XElement("AutoChassisNoInfoData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RefRNo", refRNo), new XAttribute("RNo", rNo), new XAttribute("ModelId", vehicleModel.VehicleModel.Id), new XAttribute("ChassisNo", item.ChassisNo), new XAttribute("EngNo", item.EngineNo), new XAttribute("KeyNo", item.KeyNo), new XAttribute("ManufacturingDate", item.ManufacturingDateAsyyyyMMdd), new XAttribute("BatteryNo", item.BatteryNo), new XAttribute("BatteryMake", item.BatteryMake), new XAttribute("WheelType", item.WheelType), new XAttribute("Disc", item.Disc), new XAttribute("AutoStart", item.AutoStart), new XAttribute("ReceivedQty", 1), new XAttribute("IssuedQty", 0), new XAttribute("AgainstTransId", item.AgainstTransId), new XAttribute("Narration", item.Narration), new XAttribute("BinId", _headerData.StorageBin.Id));

                        xElementAutoChassisNoInfo.Add(xElementAutoChassisNoInfoData);
                    }
                }
            }
            return xElementAutoChassisNoInfo;
        }
    }
}
