/*
 * Turns the view model's header, footer, row and bill-adjustment state into LINQ to XML fragments,
 * each a named wrapper element holding one or more data elements whose attributes carry ids,
 * quantities and amounts. Every data element is stamped with _menuItemId and _transId, which ties
 * the fragments of one transaction together. Header builders read only _headerData and emit
 * exactly one child, while row builders walk _bodyDataSource, and several of them leave out the
 * collection's final row. The pending builders share the instance counter _pendingId and raise it
 * once per emitted PendingData, so calling them one after another yields consecutive,
 * non-repeating ids; nothing in these methods resets it.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        #region Members


        #endregion

        #region Methods

        /// <summary>
        /// Builds a Header wrapper with one HeaderData element that copies the header's ids, dates,
        /// references and transport fields, and writes many ids (warehouse, department, division,
        /// project, area, beat, route and others) as a constant 0 instead of reading them. Each
        /// lookup is read through .Id, so a null sub-object such as Branch, Party or Currency
        /// throws NullReferenceException. A null string such as RefBillNo or Remarks makes the
        /// XAttribute constructor throw ArgumentNullException.
        /// </summary>
        public XElement GetHeaderDataXElementForRSRB()
        {
            XElement headerXEle = new XElement("Header");

            // The Date, DueDate, RefBillDate and LRDate values come from the ...AsString
            // properties, so their text format is whatever those properties produce. ExchangeRate
            // and BRSClearDate are converted to text by LINQ to XML's own culture-independent XML
            // formatting.
            XElement headerDataXEle = new XElement("HeaderData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("Date", this._headerData.DateAsString),
                    new XAttribute("DueDate", this._headerData.DueDateAsString),
                    new XAttribute("BranchId", this._headerData.Branch.Id),
                    new XAttribute("LocationId", this._headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", this._headerData.Party.Id),
                    new XAttribute("ContraAccountId", this._headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                    new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                    new XAttribute("TaxTypeId", this._headerData.FromBranch.Id),
                    new XAttribute("PriceListId", this._headerData.PriceList.Id),
                    new XAttribute("AgentId", this._headerData.Agent.Id),
                    new XAttribute("TransporterId", this._headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("OrderVNoId", Convert.ToInt32(this._headerData.Inclusive)),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", this._headerData.RefBillNo),
                    new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                    new XAttribute("LRNo", this._headerData.LRNo),
                    new XAttribute("LRDate", this._headerData.LRDateAsString),
                    new XAttribute("Remarks", this._headerData.Remarks),
                    new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id),
                    new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", this._headerData.STAccount.Id),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", this._headerData.Broker),
                    new XAttribute("Waybill", this._headerData.Waybill),
                    new XAttribute("Vehicle", this._headerData.Vehicle),
                    new XAttribute("Driver", this._headerData.Driver),
                    new XAttribute("CurrencyId", this._headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                    new XAttribute("BinId", this._headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);

            return headerXEle;
        }

        /// <summary>
        /// Emits one AcceptedRejectedInfoData per row except the last, with RNo as the row's
        /// 1-based position. Both bin ids come from the header, so every emitted row carries the
        /// same AcceptedBinId and RejectedBinId and differs only in its quantities.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElement()
        {
            XElement accRejInfoXEle = new XElement("AcceptedRejectedInfo");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                bodyDataCount += 1;
                // The counter is raised before this test, so with 3 rows the values 1 and 2 pass
                // (< 3) and the third row, at 3, is dropped. An empty or one-row collection
                // returns an empty wrapper.
                if (bodyDataCount < this._bodyDataSource.Count)
                {
                    XElement accRejInfoDataXEle = new XElement("AcceptedRejectedInfoData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("AcceptedBinId", this._headerData.AcceptedBin.Id),
                        new XAttribute("RejectedBinId", this._headerData.RejectedBin.Id),
                        new XAttribute("AcceptedQty", bodyData.AcceptedQty),
                        new XAttribute("RejectedQty", bodyData.RejectedQty));

                    accRejInfoXEle.Add(accRejInfoDataXEle);
                }
            }

            return accRejInfoXEle;
        }

        /// <summary>
        /// Uses the same row selection and RNo numbering as GetAcceptedRejectedInfoDataXElement.
        /// The bins come from each row instead: StorageBin is written as the accepted bin and
        /// TransitBin as the rejected one, so they can vary per row.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForPVAMR()
        {
            XElement accRejInfoXEle = new XElement("AcceptedRejectedInfo");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                bodyDataCount += 1;
                if (bodyDataCount < this._bodyDataSource.Count)
                {
                    XElement accRejInfoDataXEle = new XElement("AcceptedRejectedInfoData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("AcceptedBinId", bodyData.StorageBin.Id),
                        new XAttribute("RejectedBinId", bodyData.TransitBin.Id),
                        new XAttribute("AcceptedQty", bodyData.AcceptedQty),
                        new XAttribute("RejectedQty", bodyData.RejectedQty));

                    accRejInfoXEle.Add(accRejInfoDataXEle);
                }
            }

            return accRejInfoXEle;
        }
        /// <summary>
        /// Wraps one DefineInventoryHeaderData element with the product category and the day
        /// counts. The attribute is spelled SaleDays while the property read is SalesDays, so a
        /// reader of this XML must look for SaleDays.
        /// </summary>
        public XElement GetDefineInventoryHeaderDataXElement()
        {
            XElement defHeaderXEle = new XElement("DefineInventoryHeader");

            XElement defHeaderDataXEle = new XElement("DefineInventoryHeaderData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("ProductCategoryId", this._headerData.ProductCategory.Id),
                    new XAttribute("SaleDays", this._headerData.SalesDays),
                    new XAttribute("StockDays", this._headerData.StockDays));

            defHeaderXEle.Add(defHeaderDataXEle);

            return defHeaderXEle;
        }

        /// <summary>
        /// Produces a single ToLocationHeaderData entry with RNo fixed at 1, taking the destination
        /// location and branch from the header's ToLocation and ToBranch.
        /// </summary>
        public XElement GetHeaderToLocationDataXElement()
        {
            XElement toLocationXEle = new XElement("ToLocationHeader");

            XElement toLocationDataXEle = new XElement("ToLocationHeaderData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("ToLocationId", this._headerData.ToLocation.Id),
                    new XAttribute("ToBranchId", this._headerData.ToBranch.Id));

            toLocationXEle.Add(toLocationDataXEle);

            return toLocationXEle;
        }

        /// <summary>
        /// Has the same shape as GetHeaderToLocationDataXElement, but ToLocationId and ToBranchId
        /// are filled from the header's own Location and FromBranch rather than from ToLocation and
        /// ToBranch.
        /// </summary>
        public XElement GetHeaderToLocationDataXElementForRejectedStock()
        {
            XElement toLocationXEle = new XElement("ToLocationHeader");

            XElement toLocationDataXEle = new XElement("ToLocationHeaderData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("ToLocationId", this._headerData.Location.Id),
                    new XAttribute("ToBranchId", this._headerData.FromBranch.Id));

            toLocationXEle.Add(toLocationDataXEle);

            return toLocationXEle;
        }

        /// <summary>
        /// Produces a single TransitBinData element with the header's TransitBin id. Unlike the
        /// location and pending elements it has no RNo attribute.
        /// </summary>
        public XElement GetTransitBinDataXElementForRejectedStock()
        {
            XElement transitBinXEle = new XElement("TransitBin");

            XElement transitBinDataXEle = new XElement("TransitBinData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("TransitBinId", this._headerData.TransitBin.Id));

            transitBinXEle.Add(transitBinDataXEle);

            return transitBinXEle;
        }
        /// <summary>
        /// Emits one PendingData per row except the last, with PendingToBranchId taken from
        /// FromBranch. RNo is copied from each row's own RNo property rather than from the loop
        /// position, so the output keeps whatever numbering the rows already carry.
        /// </summary>
        public XElement GetPendingDataXElementForMR(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                // The test runs before the increment. With 4 rows the counts 0, 1 and 2 pass (< 3)
                // and the fourth row is skipped, and with zero or one row only the empty wrapper
                // is returned.
                if (bodyDataCount < this._bodyDataSource.Count - 1)
                {
                    bodyDataCount += 1;
                    // _pendingId is raised before use and stays on the instance. If it was 10 on
                    // entry, three emitted rows get 11, 12 and 13, and it is left at 13 for the
                    // next builder.
                    this._pendingId += 1;
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("RNo", bodyData.RNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", bodyData.Product.Id),
                        new XAttribute("PendingValue", bodyData.QtyInBase),
                        new XAttribute("PendingToBranchId", this._headerData.FromBranch.Id));

                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Emits at most one PendingData for the footer balance. The party must be neither a
        /// CashInHand nor a BankAccounts master type; otherwise, or when the balance is zero, the
        /// Pending wrapper comes back empty and _pendingId is not touched.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement pendingXEle = new XElement("Pending");

            if (!this._headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CashInHand)) && !this._headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankAccounts)))
            {
                if (!this._footerData.Balance.Equals(0))
                {
                    int pendingType = 0;

                    // The sign of Balance picks the pending type and Math.Abs stores only its
                    // size: a Balance of 250 gives PayablePendingBills with PendingValue 250, and
                    // -250 gives ReceivablePendingBills with PendingValue 250.
                    if (this._footerData.Balance > 0)
                    {
                        pendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PayablePendingBills);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.ReceivablePendingBills);
                    }

                    // The entry belongs to the party in PendingBaseId, not to a product row, so
                    // RNo is fixed at 1 and PendingItemId and PendingToBranchId are written as 0.
                    this._pendingId += 1;
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingType),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(this._footerData.Balance)),
                        new XAttribute("PendingToBranchId", 0));

                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Applies the same party-type and zero-balance checks as GetPendingBalanceDataXElement and
        /// writes the same attribute names and values in a different order. The sign mapping is
        /// reversed.
        /// </summary>
        public XElement GetPendingBalanceDataXElementPurchaseReturns()
        {
            XElement pendingXEle = new XElement("Pending");

            if (!this._headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CashInHand)) && !this._headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankAccounts)))
            {
                if (!this._footerData.Balance.Equals(0))
                {
                    int pendingType = 0;

                    // A Balance of 250 gives ReceivablePendingBills with PendingValue 250, and
                    // -250 gives PayablePendingBills with PendingValue 250.
                    if (this._footerData.Balance > 0)
                    {
                        pendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.ReceivablePendingBills);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PayablePendingBills);
                    }

                    this._pendingId += 1;
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingType),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingToBranchId", 0),
                        new XAttribute("PendingValue", Math.Abs(this._footerData.Balance)));

                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Looks at every row but the last and emits PendingData only for rows whose own PendingId
        /// is still 0. Rows that already hold a positive PendingId are skipped here and are instead
        /// picked up by the set-off builders when their QtyInBase is positive. PendingToBranchId is
        /// always written as 0.
        /// </summary>
        public XElement GetPendingDataXElementForMaterialReturns(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                if (bodyDataCount < this._bodyDataSource.Count - 1)
                {
                    // The position counter is raised for every considered row, including skipped
                    // ones, so RNo keeps the row's place. With rows A (PendingId 0), B (PendingId
                    // 7), C (PendingId 0) and a last row D, A gets RNo 1 and C gets RNo 3, and
                    // _pendingId rises only twice.
                    bodyDataCount += 1;
                    if(bodyData.PendingId == 0)
                    {
                        this._pendingId += 1;
                        XElement pendingDataXEle = new XElement("PendingData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("PendingId", this._pendingId),
                            new XAttribute("RNo", bodyDataCount),
                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                            new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                            new XAttribute("PendingBaseId", this._headerData.Party.Id),
                            new XAttribute("PendingItemId", bodyData.Product.Id),
                            new XAttribute("PendingValue", bodyData.QtyInBase),
                            new XAttribute("PendingToBranchId", 0));

                        pendingXEle.Add(pendingDataXEle);
                    }
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Emits row-level pending entries for every row but the last, numbered 1 to Count-1 by
        /// position. The pendingType argument is written as its integer value, and
        /// PendingToBranchId comes from FromBranch.
        /// </summary>
        public XElement GetPendingDataXElement(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                // The count is tested before the increment, so with 3 rows only the first two pass
                // (0 and 1 are below 2).
                if (bodyDataCount < this._bodyDataSource.Count - 1)
                {
                    bodyDataCount += 1;
                    this._pendingId += 1;
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", bodyData.Product.Id),
                        new XAttribute("PendingValue", bodyData.QtyInBase),
                        new XAttribute("PendingToBranchId", this._headerData.FromBranch.Id));

                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }
        /// <summary>
        /// Differs from GetPendingDataXElement only in its loop bound. The count is compared with
        /// Count before it is raised, so every row is emitted: with 3 rows RNo runs 1, 2, 3 and
        /// _pendingId advances by 3.
        /// </summary>
        public XElement GetPendingDataXElementForRSRB(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                if (bodyDataCount < this._bodyDataSource.Count)
                {
                    bodyDataCount += 1;
                    this._pendingId += 1;
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", bodyData.Product.Id),
                        new XAttribute("PendingValue", bodyData.QtyInBase),
                        new XAttribute("PendingToBranchId", this._headerData.FromBranch.Id));

                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Works like GetPendingDataXElement, including skipping the last row, but
        /// PendingToBranchId is the header's ToBranch instead of FromBranch.
        /// </summary>
        public XElement GetPendingDataXElementForRSHO(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                if (bodyDataCount < this._bodyDataSource.Count - 1)
                {
                    bodyDataCount += 1;
                    this._pendingId += 1;
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", bodyData.Product.Id),
                        new XAttribute("PendingValue", bodyData.QtyInBase),
                        new XAttribute("PendingToBranchId", this._headerData.ToBranch.Id));

                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Collects set-off entries from two sources into one PendingSetoff element. First come
        /// body rows that reference an existing pending entry (PendingId above 0) with a positive
        /// QtyInBase, then bill adjustments with a positive amount. Every body row is examined,
        /// including the last, and _pendingId is neither read nor changed because each entry reuses
        /// the PendingId it settles.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");
            int bodyDataCount = 0;
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {                
                // Both conditions must hold. A row with PendingId 5 and QtyInBase 0 is left out,
                // as is a row with QtyInBase 3 and PendingId 0.
                if (bodyData.PendingId > 0 && bodyData.QtyInBase > 0)
                {
                    // RNo counts only the rows that pass the filter, so it has no gaps: if the
                    // first and third rows qualify, they get RNo 1 and 2.
                    bodyDataCount += 1;
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", bodyData.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingSetoffValue", bodyData.QtyInBase));

                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }

            // The counter restarts for the adjustments, so both loops can produce RNo 1, 2 and so
            // on. Within the returned element, an RNo alone does not single out one entry.
            bodyDataCount = 0;
            foreach (BillsAdjustmentsData bodyData in this._billsAdjustmentsDataSource)
            {
                // Adjustments of zero or below are left out, and PendingSetoffValue carries the
                // adjustment amount rather than a quantity.
                if (bodyData.Adjustments > 0)
                {
                    bodyDataCount += 1;
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", bodyData.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingSetoffValue", bodyData.Adjustments));

                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }
            return pendingSetoffXEle;
        }

        /// <summary>
        /// Builds the same elements as GetPendingSetoffDataXElement, with identical filters, RNo
        /// numbering and attribute values, and likewise leaves _pendingId unchanged.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPurchaseReturns()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");
            int bodyDataCount = 0;

            foreach (ProductionFENTAZAPurchaseBodyData bodyData in this._bodyDataSource)
            {
                if (bodyData.PendingId > 0 && bodyData.QtyInBase > 0)
                {
                    bodyDataCount += 1;
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", bodyData.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingSetoffValue", bodyData.QtyInBase));

                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }

            // As in the other set-off builder, the counter restarts for the adjustments, so RNo
            // values from the two loops can repeat.
            bodyDataCount = 0;
            foreach (BillsAdjustmentsData bodyData in this._billsAdjustmentsDataSource)
            {
                if (bodyData.Adjustments > 0)
                {
                    bodyDataCount += 1;
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", bodyData.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyDataCount),
                        new XAttribute("PendingSetoffValue", bodyData.Adjustments));

                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }
            return pendingSetoffXEle;
        }
        #endregion
    
    }
}
