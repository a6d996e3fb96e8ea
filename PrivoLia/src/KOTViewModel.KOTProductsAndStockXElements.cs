/*
 * Turns the order held by this view model into XML fragments: pending rows, product rows,
 * stock-ledger rows, pending set-offs and an item-transfer header. All methods read the shared
 * fields _headerData, _bodyDataSource, _menuItemId and _transId. The only state they write back is
 * PendingId on each body row and the running _pendingId counter. GetPendingsDataXElement must run
 * before GetProductsDataXElementRowWiseForKOT, because the product rows copy each row's PendingId,
 * which the pending pass assigns. The cancellation builders keep only rows whose CancelQty is
 * above zero and number them in the same order, so one cancelled item gets the same RNo in its
 * product, set-off and input-ledger rows.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;


namespace PrivoLia
{
   public partial class KOTViewModel
    {
        #region Queries
        /// <summary>
        /// Builds one PendingsData row per body row and gives each body row a new PendingId taken
        /// from the shared _pendingId counter. The counter is not reset here, so a second call
        /// hands out fresh ids and overwrites the ones already stored on the rows. An empty body
        /// source gives an empty Pendings element and leaves the counter unchanged.
        /// </summary>
        public XElement GetPendingsDataXElement()
        {
            XElement pendingDataXMLB = new XElement("Pendings");
            int itemRNo = 0;

            // The base is the room when IsRoom equals 1 and the table otherwise. Only the object
            // for the chosen case is read: Room when IsRoom is 1, TableNo.BaseData in every other
            // case.
            long BaseId = 0;
            if (_headerData.IsRoom.Equals(1))
                BaseId = _headerData.Room.Id;
            else
                BaseId = _headerData.TableNo.BaseData.Id;

            // RNo restarts at 1 on each call, while PendingId keeps counting from wherever
            // _pendingId was left.
            foreach (KOTBodyData eachItem in _bodyDataSource)
            {
                itemRNo += 1;
                // Worked example: with _pendingId at 10 and three rows, the rows get 11, 12 and
                // 13, and the field is left at 13. The same incremented value goes onto the row
                // and into the PendingId attribute, which lets later product and set-off rows
                // point back at this pending.
                _pendingId += 1;

                eachItem.PendingId = _pendingId;
                
                // PendingTypeId repeats _menuItemId, PendingValue is the ordered Qty, and
                // PendingToBranchId is always 0.
                XElement pendingsData = new XElement("PendingsData",
               new XAttribute("MenuItemId", this._menuItemId),
               new XAttribute("TransId", this._transId),
               new XAttribute("PendingId", this._pendingId),
               new XAttribute("RNo", itemRNo),
               new XAttribute("PendingTypeId",_menuItemId),
               new XAttribute("PendingBranchId", (this._headerData.Branch.Id)),
               new XAttribute("PendingBaseId", BaseId),
               new XAttribute("PendingItemId", (eachItem.Product.Id)),
               new XAttribute("PendingValue", (eachItem.Qty)),
               new XAttribute("PendingToBranchId", 0)
           );

                pendingDataXMLB.Add(pendingsData);
            }

            return pendingDataXMLB;
        }

        /// <summary>
        /// Writes one ProductsData row for every body row, with no filter, numbered 1 to n in list
        /// order. Only quantity, unit, rate, gross, VAT, net, line info and a few ids come from the
        /// row. Most tax, discount and dimension attributes are fixed zeros or empty strings.
        /// PendingId is read straight from the row, so it refers to a pending only if
        /// GetPendingsDataXElement has already run on these rows.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForKOT()
        {
            XElement itemXML = new XElement("Products");

            int itemRNo = 0;
            foreach (KOTBodyData eachItem in _bodyDataSource)
            {
                itemRNo = itemRNo + 1;
                // WarehouseId, AgentId and TransporterId carry the row's ItemRNo, ItemTransId and
                // ItemPendingId. AddlDutyRate and AddlDuty carry NLC and NLCAmount, so readers of
                // this XML must map those slots by what is written here. DueDate and Date1 to
                // Date3 use the local clock's date, not the header date. Product, Unit, Location
                // and CostCentre are dereferenced for every row, so a null in any of them throws
                // NullReferenceException and no element is returned.
                XElement itemXMLB = new XElement("ProductsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", itemRNo),
                    new XAttribute("PendingId", eachItem.PendingId),
                    new XAttribute("ProductId", (eachItem.Product.Id)),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", eachItem.Unit.Id),
                    new XAttribute("CF", eachItem.CF),
                    new XAttribute("Qty", eachItem.Qty),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", eachItem.Rate),
                    new XAttribute("Gross", eachItem.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0.0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTaxRate", 0.0),
                    new XAttribute("ServiceTax", 0.0),
                    new XAttribute("BEDRate", 0.0),
                    new XAttribute("BED", 0.0),
                    new XAttribute("EdCessRate", 0.0),
                    new XAttribute("EdCess", 0.0),
                    new XAttribute("SHEdCessRate", 0.0),
                    new XAttribute("SHEdCess", 0.0),
                    new XAttribute("CSTRate", 0.0),
                    new XAttribute("CST", 0.0),
                    new XAttribute("VATRate",eachItem.VATRate),
                    new XAttribute("VAT", eachItem.VAT),
                    new XAttribute("Net", eachItem.Net),
                    new XAttribute("LocationId", this._headerData.Location.Id),
                    new XAttribute("WarehouseId", eachItem.ItemRNo),
                    new XAttribute("AgentId", eachItem.ItemTransId),
                    new XAttribute("TransporterId", eachItem.ItemPendingId),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", this._headerData.CostCentre.Id),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo",eachItem.LineInfo),
                    new XAttribute("SizeId", 0),
                    new XAttribute("ColorId", 0),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate",Decimal.Zero ),
                    new XAttribute("CustomsDuty", Decimal.Zero),
                    new XAttribute("AddlDutyRate", eachItem.NLC),
                    new XAttribute("AddlDuty",eachItem.NLCAmount),
                    new XAttribute("TypeId",0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId",0),
                    new XAttribute("VariantId",0),
                    new XAttribute("MarginRate", Decimal.Zero),
                    new XAttribute("SDiscRate",Decimal.Zero),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                );
                // Rows are appended in list order, so document order matches RNo.
                itemXML.Add(itemXMLB);
            }
            return itemXML;
        }

        /// <summary>
        /// Writes a stock-ledger row through VoucherDataHelper for each body row whose Gross is
        /// non-zero. RNo is the row's position in the whole list, so skipped rows leave gaps: Gross
        /// values 50, 0 and 20 give RNo 1 and 3. The date comes from the header's DateAsyyyyMMdd
        /// rather than from the clock.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutPut()
        {
            XElement stockLedgerXML = new XElement("StockLedger");

            int itemRNo = 0;
            foreach (KOTBodyData eachItem in this._bodyDataSource)
            {
                if(itemRNo< this._bodyDataSource.Count )
                {
                    itemRNo = itemRNo + 1;
                    // Only an exact zero is skipped; a negative Gross still produces a row.
                    if (eachItem.Gross != Decimal.Zero)
                    {
                        VoucherDataHelper voucherHelper = new VoucherDataHelper();

                        // After the product id, the four numeric slots get 0, 0, QtyInBase and
                        // Gross. The cancellation input ledger puts CancelQty and Gross in the
                        // first two slots and zeros in the last two, so the two ledgers place
                        // their values in opposite slots.
                        XElement stockLedgerData = voucherHelper.GetStockLedgerDataXElement(
                           this._menuItemId,
                           this._transId,
                           itemRNo,
                           this._headerData.DateAsyyyyMMdd,
                           this._headerData.Branch.Id,
                           this._headerData.Location.Id,
                           eachItem.Product.Id,
                           Decimal.Zero,
                           Decimal.Zero,
                           eachItem.QtyInBase,
                           eachItem.Gross,
                           0,
                           0,
                           0,
                           0,
                           string.Empty,
                           0
                       );
                        stockLedgerXML.Add(stockLedgerData);
                    }
                }
            }
            return stockLedgerXML;
        }

        /// <summary>
        /// Writes ProductsData rows only for body rows with CancelQty above zero, numbered over
        /// those rows alone. For example, CancelQty 0, 3, 0 and 1 gives RNo 1 for the second row
        /// and 2 for the fourth. Qty is the cancelled amount, while Rate and Gross are the row's
        /// full values, not scaled to the cancel. VAT and Net are written as 0.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForKOTCan()
        {
            XElement itemXML = new XElement("Products");

            int itemRNo = 0;
            foreach (KOTBodyData eachItem in _bodyDataSource)
            {
                // Rows with zero or negative CancelQty are skipped without using up an RNo.
                if (eachItem.CancelQty > Decimal.Zero)
                {
                    itemRNo = itemRNo + 1;
                    // RouteId carries the row's Reason.Id, so every cancelled row needs a non-null
                    // Reason. Rows that are not cancelled are never read here and may leave Reason
                    // unset. CostCentreId and the warehouse, agent and transporter slots are 0,
                    // unlike in the ordered-product rows. The AddlDuty slots still carry NLC and
                    // NLCAmount.
                    XElement itemXMLB = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", itemRNo),
                         new XAttribute("PendingId", eachItem.PendingId),
                       new XAttribute("ProductId", (eachItem.Product.Id)),
                       new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", eachItem.Unit.Id),
                        new XAttribute("Qty",eachItem.CancelQty),
                        new XAttribute("CF", eachItem.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", eachItem.Rate),
                        new XAttribute("Gross", eachItem.Gross),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", 0),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0.0),
                        new XAttribute("GrossMinusDisc", 0),
                        new XAttribute("AssVal", 0),
                        new XAttribute("ServiceTaxRate", 0.0),
                        new XAttribute("ServiceTax", 0.0),
                        new XAttribute("BEDRate", 0.0),
                        new XAttribute("BED", 0.0),
                        new XAttribute("EdCessRate", 0.0),
                        new XAttribute("EdCess", 0.0),
                        new XAttribute("SHEdCessRate", 0.0),
                        new XAttribute("SHEdCess", 0.0),
                        new XAttribute("CSTRate", 0.0),
                        new XAttribute("CST", 0.0),
                        new XAttribute("VATRate", 0),
                        new XAttribute("VAT", 0),
                        new XAttribute("Net",0),
                       new XAttribute("LocationId", this._headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId",0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId",0),
                        new XAttribute("ProfitCentreId",0),
                        new XAttribute("CostCentreId",0),
                        new XAttribute("BinId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", eachItem.Reason.Id),
                        new XAttribute("LineInfo", eachItem.LineInfo),
                        new XAttribute("SizeId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", string.Empty),
                        new XAttribute("Narration2", string.Empty ),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate",Decimal.Zero ),
                        new XAttribute("CustomsDuty", Decimal.Zero),
                        new XAttribute("AddlDutyRate", eachItem.NLC),
                        new XAttribute("AddlDuty", eachItem.NLCAmount),
                        new XAttribute("TypeId",0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId",0),
                        new XAttribute("VariantId",0),
                        new XAttribute("MarginRate", Decimal.Zero),
                        new XAttribute("SDiscRate",Decimal.Zero),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                    );
                    itemXML.Add(itemXMLB);
                }
            }
            return itemXML;
        }

        /// <summary>
        /// Writes one PendingSetoffData row per cancelled body row, linking it to its pending
        /// through the PendingId currently stored on the row. CancelQty is recorded as the value
        /// set off. The filter and numbering match GetProductsDataXElementRowWiseForKOTCan, so both
        /// outputs give the same RNo to the same item.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            //////pending adjustments
            XElement pendingsXMLA = new XElement("PendingSetoff");
            int itemRNo = 0;
            foreach (KOTBodyData eachItem in _bodyDataSource)
            {
                if (eachItem.CancelQty > Decimal.Zero)
                {
                    itemRNo += 1;
                    XElement pendingsData = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", eachItem.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", itemRNo),
                        new XAttribute("PendingSetoffValue", eachItem.CancelQty)
                    );

                    pendingsXMLA.Add(pendingsData);
                }
            }

            return pendingsXMLA;
        }

        /// <summary>
        /// Unlike the output ledger, rows here are numbered by CHRNo, which counts only the rows
        /// that are written. CancelQty values 5, 0 and 7 give RNo 1 and 2, with no gap.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForKOTCan()
        {
            XElement stockLedgerXML = new XElement("StockLedger");

            int itemRNo = 0;
            int CHRNo = 0;
            foreach (KOTBodyData eachItem in this._bodyDataSource)
            {
                // itemRNo still counts every row with a positive CancelQty check inside, but only
                // CHRNo is written to the record.
                if(itemRNo< this._bodyDataSource.Count )
                {
                    itemRNo = itemRNo + 1;
                    if (eachItem.CancelQty > Decimal.Zero)
                    {
                    // CHRNo rises only for written rows. It therefore matches the RNo that the
                    // cancellation product and set-off builders give the same item.
                    CHRNo = CHRNo + 1;

                    VoucherDataHelper voucherHelper = new VoucherDataHelper();

                    // CancelQty and Gross fill the first two numeric slots after the product id.
                    // The two slots that the output ledger uses for QtyInBase and Gross are zero
                    // here. Gross is the row's full value, not scaled to the cancelled quantity.
                    XElement stockLedgerData = voucherHelper.GetStockLedgerDataXElement(
                       this._menuItemId,
                       this._transId,
                       CHRNo,
                       this._headerData.DateAsyyyyMMdd,
                       this._headerData.Branch.Id,
                       this._headerData.Location.Id,
                       eachItem.Product.Id,
                       eachItem.CancelQty,
                       eachItem.Gross,
                       Decimal.Zero,
                       Decimal.Zero,
                       0,
                       0,
                       0,
                       0,
                       string.Empty,
                       0
                   );
                        stockLedgerXML.Add(stockLedgerData);
                    }
                }
            }
            return stockLedgerXML;
        }

    


    /// <summary>
    /// Builds the Header element for an item-transfer voucher, with MenuItemId fixed to the
    /// ItemTransferVoucher value and TransId taken from the transId argument. The table written is
    /// the transfer target, TableTransferNo, not TableNo. Every header object it reads must be
    /// non-null, or a NullReferenceException is thrown before anything is returned.
    /// </summary>
    public XElement GetHeaderDataXElementItemTransfer(Int64 transId, Int64 pendingId)
        {
            int ITypeId = 0;
            // DivisionId gets 0 unless ItemTransfer is 1. In that case it takes MultiSplitTransfer
            // when the target table's DueDays preference is 1, and SplitTransfer.Id otherwise. The
            // id is narrowed with Convert.ToInt32, which throws OverflowException if it lies
            // outside the int range.
            if (this._headerData.ItemTransfer == 1)
            {
                if(this._headerData.TableTransferNo.PreferencesData.DueDays == 1)
                ITypeId = this._headerData.MultiSplitTransfer;
                else
                ITypeId = Convert.ToInt32(this._headerData.SplitTransfer.Id);
            }

            XElement mainXElement = new XElement("Header");

            // Several attributes hold header values under other names: WarehouseId holds
            // _summaryData.IsRowWiseSC, CostCentreId holds IsComplimentary, AreaId holds Room.Id,
            // BeatId holds IsRoom, RouteId holds ItemTransfer and DepartmentId holds Division.Id.
            // RefBillNo carries CustomerName, LRNo carries Mobile, Broker carries Address, Waybill
            // carries NoOfPersons and Driver carries KOTUser. BEDAccountId is filled from the
            // _transId field, not from the transId argument.
            XElement outputHeaderXElementA = new XElement("HeaderData",
                    new XAttribute("MenuItemId", Convert.ToInt32((int)MenuItemId.ItemTransferVoucher)),
                    new XAttribute("TransId", transId),
                    new XAttribute("Date", this._headerData.DateAsyyyyMMdd),
                   new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", this._headerData.Branch.Id),
                    new XAttribute("LocationId", this._headerData.Location.Id),
                    new XAttribute("WarehouseId", this._summaryData.IsRowWiseSC),
                    new XAttribute("AccountId", this._headerData.Party.Id),
                      new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id),
                      new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                      new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                      new XAttribute("TaxTypeId",this._headerData.TaxType.Id),
                     new XAttribute("TowardsVNo",this._headerData.ItemWiseST.ToString()),
                     new XAttribute("SectionId", this._headerData.Section.BaseData.Id),
                     new XAttribute("TableNoId", this._headerData.TableTransferNo.BaseData.Id),
                      new XAttribute("WaiterId", this._headerData.Waiter.Id),
                      new XAttribute("CaptainId", this._headerData.Captain.Id),
                      new XAttribute("PriceListId", this._headerData.PriceList.Id),
                      new XAttribute("AgentId", 0),
                      new XAttribute("TransporterId", 0),
                      new XAttribute("VoucherTypeId", 0),
                      new XAttribute("ExecutiveId", 0),
                      new XAttribute("DepartmentId", this._headerData.Division.Id),
                      new XAttribute("DivisionId",ITypeId),  
                      new XAttribute("ProjectId", 0),
                      new XAttribute("ProfitCentreId",0),
                      new XAttribute("CostCentreId", this._headerData.IsComplimentary),
                      new XAttribute("AreaId", this._headerData.Room.Id),
                      new XAttribute("BeatId", this._headerData.IsRoom),
                      new XAttribute("RouteId", this._headerData.ItemTransfer),
                      new XAttribute("OrderVNoId", 0),
                      new XAttribute("MRVNoId", 0),
                      new XAttribute("RefBillNo", this._headerData.CustomerName),
                      new XAttribute("RefBillDate",DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("LRNo", this._headerData.Mobile),
                      new XAttribute("LRDate",DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Remarks", this._headerData.Remarks),
                      new XAttribute("CSTAccountId", 0),
                      new XAttribute("TaxClassId",this._headerData.TaxClass.Id ),
                      new XAttribute("ServiceTaxAccountId",this._headerData.STAccount.Id),
                      new XAttribute("BEDAccountId", _transId),
                      new XAttribute("EdCessAccountId",this._headerData.EdCessAccount.Id),
                      new XAttribute("SHEdCessAccountId", this._headerData.SHEdCessAccount.Id),
                      new XAttribute("Broker", this._headerData.Address),
                      new XAttribute("Waybill", this._headerData.NoOfPersons),
                      new XAttribute("Vehicle",string.Empty),
                      new XAttribute("Driver", this._headerData.KOTUser),
                      new XAttribute("CurrencyId",this._headerData.Currency.Id),
                      new XAttribute("ExchangeRateTypeId",0),
                      new XAttribute("ExchangeRate",1),
                      new XAttribute("BinId", this._headerData.StorageBin.Id),
                       new XAttribute("BRSStatus",string.Empty),
                      new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            mainXElement.Add(outputHeaderXElementA);

            return mainXElement;
        }
        /// <summary>
        /// Builds the KOTHeader element for the same transfer. Its attributes repeat the matching
        /// values in GetHeaderDataXElementItemTransfer's Header, including the target table, so the
        /// two agree when both are given the same transId.
        /// </summary>
        public XElement GetKotHeaderDataXElementForItemTransfer(Int64 transId, Int64 pendingId)
        {
            XElement mainXElement = new XElement("KOTHeader");

            XElement outputHeaderXElementA = new XElement("KOTHeaderData",
                    new XAttribute("MenuItemId", Convert.ToInt32((int)MenuItemId.ItemTransferVoucher)),
                    new XAttribute("TransId", transId),
                    new XAttribute("TowardsVNo", this._headerData.ItemWiseST.ToString()),
                     new XAttribute("SectionId", this._headerData.Section.BaseData.Id),
                     new XAttribute("TableNoId", this._headerData.TableTransferNo.BaseData.Id),
                      new XAttribute("WaiterId", this._headerData.Waiter.Id),
                      new XAttribute("CaptainId", this._headerData.Captain.Id)
                );
            mainXElement.Add(outputHeaderXElementA);


            return mainXElement;
        }
        #endregion
    }
}
