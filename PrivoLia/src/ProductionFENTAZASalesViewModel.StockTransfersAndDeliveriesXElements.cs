/*
 * Builds the XElement fragments for a voucher: product rows, stock ledger movements, pending and
 * pending set-off rows, and ledger postings. Each method returns a root element with one child per
 * written row. Most methods walk a list of body lines and number rows with a local rNo counter.
 * Header values such as branch, location, bins and exchange rate come from _headerData. The
 * pending builders share the _pendingId field and advance it once per row, so the ids they hand
 * out depend on how many pending rows were built before, and in what order.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        #region XMLSTRING DATA PREPARE METHODS

        /// <summary>
        /// Writes one ProductsData row per body line, numbered from 1, tagged with
        /// MenuItemId.ProductionforWorkshopSales and the given transId. Only product, unit,
        /// quantity, conversion factor, MRP, rate, gross, executive, size, colour, line info and
        /// first narration come from the line; DivisionId comes from the header. Most tax, discount
        /// and dimension attributes are written as zero or empty.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(long transId, System.Collections.ObjectModel.ObservableCollection<ProductionFENTAZASalesBodyData> dataSource)
        {
            XElement productsXElement = new XElement("Products"); //XElement for Products Data
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in dataSource)
            {
                // rNo before the increment equals the item's index, so only the first Count - 1
                // items pass this check and the final item of the collection is never written.
                // With 4 items, rows 1, 2 and 3 are built and the fourth is skipped. An empty
                // collection gives Count - 1 = -1 and writes nothing.
                if (rNo < (dataSource.Count - 1))
                {
                    rNo++;
                    // Stores the row number back on the body line itself, so the source collection
                    // carries the same RNo as the XML after this call.
                    data.RNo = rNo;
                    // Product XElement
                    XElement product = new XElement("ProductsData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionforWorkshopSales)),
                        new XAttribute("TransId", transId),
                        new XAttribute("RNo", rNo),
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
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", 0),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", 0),
                        new XAttribute("AssVal", 0),
                        new XAttribute("ServiceTaxRate", 0),
                        new XAttribute("ServiceTax", 0),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", 0),
                        new XAttribute("EdCess", 0),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("CSTRate", 0),
                        new XAttribute("CST", 0),
                        new XAttribute("VATRate", 0),
                        new XAttribute("VAT", 0),
                        new XAttribute("Net", 0),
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
                    // DueDate gets a DateTime, which XAttribute writes in XML date-time form,
                    // while Date1 to Date3 are given preformatted yyyy-MM-dd strings of the
                    // current date.
                    productsXElement.Add(product);
                }
            }
            return productsXElement;
        }

        /// <summary>
        /// Builds two stock ledger rows for each body line, a move out of the header's storage bin
        /// and a move into the bin passed in, both under the same rNo. The date comes from
        /// _headerData.DateAsString, unlike the delivery builders, which use DateAsyyyyMMdd. The
        /// menu item is fixed to ProductionforWorkshopSales and transId comes from the parameter.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForStockTransfers(long transId, CommonMstData bin, System.Collections.ObjectModel.ObservableCollection<ProductionFENTAZASalesBodyData> dataSource)
        {
            XElement stockLedgerXElement = new XElement("StockLedger"); //XElement for StockLedger Data 
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in dataSource)
            {
                // Uses the same bound as the product builder, so the last item is skipped here
                // too. The row numbers therefore match those written back onto the lines by
                // GetProductsDataXElementRowWiseForStockTransfers.
                if (rNo < (dataSource.Count - 1))
                {
                    rNo++;
                    #region Stock Ledger OUT

                    // In the OUT row, the first quantity/value pair is zero and data.Qty with
                    // data.Gross fill the second pair. The bin is _headerData.StorageBin.
                    XElement dataRow = new VoucherDataHelper().GetStockLedgerDataXElement(
                        Convert.ToInt32(MenuItemId.ProductionforWorkshopSales),
                        transId,
                        rNo,
                        _headerData.DateAsString,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        data.Product.Id,
                        decimal.Zero,
                        decimal.Zero,
                        data.Qty,
                        data.Gross,
                        data.Size.Id,
                        data.Color.Id,
                        _headerData.StorageBin.Id,
                        0,
                        string.Empty
                    );

                    stockLedgerXElement.Add(dataRow);

                    #endregion

                    #region Stock Ledger IN

                    // The IN row swaps the pairs: data.Qty and data.Gross go first, zeros second.
                    // The bin is the one passed in. Both rows use data.Qty, not QtyInBase.
                    XElement dataRow2 = new VoucherDataHelper().GetStockLedgerDataXElement(
                        Convert.ToInt32(MenuItemId.ProductionforWorkshopSales),
                        transId,
                        rNo,
                        _headerData.DateAsString,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        data.Product.Id,
                        data.Qty,
                        data.Gross,
                        decimal.Zero,
                        decimal.Zero,
                        data.Size.Id,
                        data.Color.Id,
                        bin.Id, // BinMst's Id
                        0,
                        string.Empty
                    );

                    stockLedgerXElement.Add(dataRow2);

                    #endregion
                }
            }
            return stockLedgerXElement;
        }

        /// <summary>
        /// Writes one PendingData row per line in filterList, with no filtering. Each row takes its
        /// base party from its own line and its value from QtyInBase. The menu item and transaction
        /// come from the _menuItemId and _transId fields, not from parameters.
        /// </summary>
        public XElement GetPendingDataXElementForDeliveries(PendingType pendingType, List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement pendingXElement = new XElement("Pending"); //XElement for Pending Data
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                rNo++;
                // _pendingId is a field, so ids continue from earlier calls. If it starts at 5 and
                // three lines are passed, the rows get ids 6, 7 and 8, and the field is left at 8
                // for the next builder.
                _pendingId++;

                XElement dataRow = new XElement("PendingData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("PendingId", _pendingId),
                                      new XAttribute("RNo", rNo),
                                      new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                      new XAttribute("PendingBaseId", data.Party.Id),
                                      new XAttribute("PendingItemId", data.Product.Id),
                                      new XAttribute("PendingValue", data.QtyInBase),
                                      new XAttribute("PendingToBranchId", 0)
                                  );

                pendingXElement.Add(dataRow);
            }
            return pendingXElement;
        }
        /// <summary>
        /// Writes a set-off row only for lines that already point at a pending entry. Each row sets
        /// off that entry by the line's QtyInBase. No new pending ids are drawn.
        /// </summary>
        public XElement GetPendingSetoffDataXElementMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement pendingSetoffXElement = new XElement("PendingSetoff"); //XElement for PendingSetoff Data
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                // rNo is counted for every line, and each setoff row is written with the RNo of
                // its line.
                rNo++;
                // With lines whose PendingId values are 0, 12, 0 and 15, two rows are written: RNo
                // 2 for id 12 and RNo 4 for id 15.
                if (data.PendingId > 0)
                {
                    XElement dataRow = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingSetoffValue", data.QtyInBase)
                    );
                    pendingSetoffXElement.Add(dataRow);
                }
            }
            return pendingSetoffXElement;
        }

        /// <summary>
        /// Writes one outgoing stock ledger row per line from the header's storage bin. It uses
        /// QtyInBase and Gross, with the date taken from the header.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveries(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement stockLedgerXElement = new XElement("StockLedger"); //XElement for StockLedger Data 
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                // rNo before the increment equals the item's index, which is always below Count,
                // so every item reaches the increment.
                if (rNo < filterList.Count)
                {
                    rNo++;
                    // Lines pending against sales orders get no stock row, but they have already
                    // consumed a row number. With line types [other, SalesOrders, other], the rows
                    // written carry RNo 1 and 3.
                    if (data.PendingTypeId != Convert.ToInt32(PendingType.SalesOrders))
                    {
                        #region Stock Ledger OUT

                        XElement dataRow = new VoucherDataHelper().GetStockLedgerDataXElement(
                            _menuItemId,
                            _transId,
                            rNo,
                            _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id,
                            _headerData.Location.Id,
                            data.Product.Id,
                            decimal.Zero,
                            decimal.Zero,
                            data.QtyInBase,
                            data.Gross,
                            data.Size.Id,
                            data.Color.Id,
                            _headerData.StorageBin.Id,
                            0,
                            string.Empty
                        );

                        stockLedgerXElement.Add(dataRow);

                        #endregion
                    }
                }
            }
            return stockLedgerXElement;
        }

        /// <summary>
        /// This variant takes each row's date from the line itself and moves AcceptedQty rather
        /// than QtyInBase. A rejected portion can add a second row. Sales order lines are skipped
        /// as in the delivery builder, while still using up a row number.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForDeliveriesForImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement stockLedgerXElement = new XElement("StockLedger"); //XElement for StockLedger Data 
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                rNo++;
                if (data.PendingTypeId != Convert.ToInt32(PendingType.SalesOrders))
                {
                    #region Stock Ledger OUT

                    // The accepted quantity leaves the storage bin valued at data.Gross.
                    XElement dataRow = new VoucherDataHelper().GetStockLedgerDataXElement(
                        _menuItemId,
                        _transId,
                        rNo,
                        data.DateAsyyyyMMdd,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        data.Product.Id,
                        decimal.Zero,
                        decimal.Zero,
                        data.AcceptedQty,
                        data.Gross,
                        data.Size.Id,
                        data.Color.Id,
                        _headerData.StorageBin.Id,
                        0,
                        string.Empty
                    );

                    stockLedgerXElement.Add(dataRow);

                    // A positive rejected quantity adds a second OUT row under the same rNo. It
                    // draws from _headerData.RejectedBin with a value of zero. With AcceptedQty 8
                    // and RejectedQty 2, two rows are written: 8 at Gross from the storage bin and
                    // 2 at zero from the rejected bin. A zero or negative RejectedQty writes only
                    // the first row.
                    if (data.RejectedQty > decimal.Zero)
                    {
                        XElement dataRow2 = new VoucherDataHelper().GetStockLedgerDataXElement(
                            _menuItemId,
                            _transId,
                            rNo,
                            data.DateAsyyyyMMdd,
                            _headerData.Branch.Id,
                            _headerData.Location.Id,
                            data.Product.Id,
                            decimal.Zero,
                            decimal.Zero,
                            data.RejectedQty,
                            decimal.Zero,
                            data.Size.Id,
                            data.Color.Id,
                            _headerData.RejectedBin.Id,
                            0,
                            string.Empty
                        );

                        stockLedgerXElement.Add(dataRow2);
                    }

                    #endregion
                }
            }
            return stockLedgerXElement;
        }

        /// <summary>
        /// Writes one incoming stock ledger row per line, with no filtering on pending type, into
        /// the header's storage bin. It uses QtyInBase and Gross in the first quantity/value pair
        /// and the line's own date.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement stockLedgerXElement = new XElement("StockLedger"); //XElement for StockLedger Data 
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                rNo++;
                #region Stock Ledger IN

                XElement dataRow2 = new VoucherDataHelper().GetStockLedgerDataXElement(
                        _menuItemId,
                        _transId,
                        rNo,
                        data.DateAsyyyyMMdd,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        data.Product.Id,
                        data.QtyInBase,
                        data.Gross,
                        decimal.Zero,
                        decimal.Zero,
                        data.Size.Id,
                        data.Color.Id,
                        _headerData.StorageBin.Id,
                        0,
                        string.Empty
                    );

                stockLedgerXElement.Add(dataRow2);

                #endregion
            }
            return stockLedgerXElement;
        }

        /// <summary>
        /// Writes set-off rows for lines linked to a pending type, except the two proforma order
        /// types, and only when QtyInBase is positive.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement pendingSetoffXElement = new XElement("PendingSetoff"); //XElement for PendingSetoff Data
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                // A line with PendingTypeId 0, a proforma type, or a zero or negative QtyInBase is
                // dropped entirely.
                if (data.PendingTypeId > 0 && data.PendingTypeId != Convert.ToInt32(PendingType.ProformaPurchaseOrders) && data.PendingTypeId != Convert.ToInt32(PendingType.ProformaSalesOrders) && data.QtyInBase>decimal.Zero)
                {
                    // Unlike GetPendingSetoffDataXElementMultiple, rNo advances only for rows
                    // actually written, so the output is numbered 1, 2, 3 with no gaps. For lines
                    // that pass, fail, pass, the rows get RNo 1 and 2.
                    rNo++;
                    XElement dataRow = new XElement("PendingSetoffData",
                         new XAttribute("PendingId", data.PendingId),
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", rNo),
                         new XAttribute("PendingSetoffValue", data.QtyInBase)
                     );
                    pendingSetoffXElement.Add(dataRow);
                }
            }
            return pendingSetoffXElement;
        }

        /// <summary>
        /// Matches GetPendingDataXElementForDeliveries except that every row's base party is taken
        /// from the first line. It also draws a new _pendingId for each line. An empty list writes
        /// nothing and never reads filterList[0].
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(PendingType pendingType, List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement pendingXElement = new XElement("Pending"); //XElement for Pending Data
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                rNo++;
                _pendingId++;
                XElement dataRow = new XElement("PendingData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("PendingId", _pendingId),
                                      new XAttribute("RNo", rNo),
                                      new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                      new XAttribute("PendingBaseId", filterList[0].Party.Id), // filterList[0] -- is allways the Party.Id
                                      new XAttribute("PendingItemId", data.Product.Id),
                                      new XAttribute("PendingValue", data.QtyInBase),
                                      new XAttribute("PendingToBranchId", 0)
                                  );

                pendingXElement.Add(dataRow);
            }
            return pendingXElement;
        }

        /// <summary>
        /// Writes at most one Pending row of type Balance for the whole list, valued at the
        /// absolute rounded total of Net. It is skipped when the header party is a bank or cash
        /// account.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesReturnsForImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement pendingXElement = new XElement("Pending"); //XElement for Pending Data
            // The party type is looked up from the header's party, while the row's PendingBaseId
            // below comes from the first line's party.
            PartyMstData party = lh.GetPartyMstData(_headerData.Party.Id);
            // Only when the party type is neither Banks nor Cash does the block run. Otherwise the
            // empty Pending element is returned and _pendingId is not advanced.
            if (!party.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Banks)) && !party.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Cash)))

            {
                #region Pending Balance
                // The total is rounded to whole units with midpoint away from zero. Nets of 10.25
                // and 20.30 sum to 30.55 and round to 31. A sum of -30.50 rounds to -31, and
                // Math.Abs then writes 31. An empty list reaching this block sums to zero, but the
                // filterList[0] read below throws ArgumentOutOfRangeException.
                decimal totAmt = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
                _pendingId++;
                // Only this one row is written, so RNo is fixed at 1 and PendingItemId is 0, since
                // the balance is not tied to a product.
                XElement pendingDataRow = new XElement("PendingData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("PendingId", _pendingId),
                                      new XAttribute("RNo", 1),
                                      new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Balance)),
                                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                      new XAttribute("PendingBaseId", filterList[0].Party.Id), // filterList[0] -- is allways the Party.Id
                                      new XAttribute("PendingItemId", 0),
                                      new XAttribute("PendingValue", Math.Abs(totAmt)),
                                      new XAttribute("PendingToBranchId", 0)
                                  );

                pendingXElement.Add(pendingDataRow);
                #endregion
            }

            return pendingXElement;
        }

        #region LEDGER DATA

        /// <summary>
        /// Posts ledger rows per line: taxable value, ST, EdCess, SHEdCess, and one of VAT or CST.
        /// Each is written only when nonzero, and all of a line's rows share its rNo. One round-off
        /// row for the whole list follows. Each posting puts the amount in the second of the two
        /// amount arguments and a converted figure in the last argument.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement ledgerXElement = new XElement("Ledger"); //XElement for Ledger Data 
            int rNo = 0;

            //Ledger IN ROWS    
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                rNo++;

                // The taxable row's converted amount is taken directly from data.AssValInCC, while
                // the tax rows below multiply by _headerData.ExchangeRate.
                if (data.AssVal != decimal.Zero)
                {
                    #region "Taxable Amount Debit" To Ledger
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement,
                       _menuItemId, _transId,
                       rNo,
                       data.DateAsyyyyMMdd,
                       _headerData.Branch.Id,
                       data.Party.Id,
                       data.ContraAccount.Id,
                       decimal.Zero,
                       data.AssVal,
                       data.LineInfo,
                       0,
                       decimal.Zero,
                       data.AssValInCC
                     );
                    #endregion
                }

                if (data.ST != decimal.Zero)
                {
                    #region "ST Debit" To Ledger

                    long accountId = 0;
                    // When no ST account is set, the row is posted to the contra account.
                    if (data.STAccountId > 0)
                    {
                        accountId = data.STAccountId;
                    }
                    else
                    {
                        accountId = data.ContraAccount.Id;
                    }

                    // The converted figure is the tax times the header exchange rate. ST of 50 at
                    // rate 1.5 gives 75 in the last argument, while 50 stays in the amount slot.
                    decimal creditAmount1 = data.ST * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement,
                       _menuItemId, _transId,
                       rNo,
                       data.DateAsyyyyMMdd,
                       _headerData.Branch.Id,
                       data.Party.Id,
                       accountId,
                       decimal.Zero,
                       data.ST,
                       data.LineInfo,
                       0,
                       decimal.Zero,
                       creditAmount1
                     );
                    #endregion
                }

                if (data.EdCess != decimal.Zero)
                {
                    #region "ED Cess Debit" To Ledger
                    long accountId = 0;
                    if (data.EdCessAccountId > 0)
                    {
                        accountId = data.EdCessAccountId;
                    }
                    else
                    {
                        // Same pattern as ST: a missing account falls back to the contra account.
                        accountId = data.ContraAccount.Id;
                    }

                    decimal creditAmount1 = data.EdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement,
                       _menuItemId, _transId,
                       rNo,
                       data.DateAsyyyyMMdd,
                       _headerData.Branch.Id,
                       data.Party.Id,
                       accountId,
                       decimal.Zero,
                       data.EdCess,
                       data.LineInfo,
                       0,
                       decimal.Zero,
                       creditAmount1
                     );
                    #endregion
                }

                if (data.SHEdCess != decimal.Zero)
                {
                    #region "SH Education Cess Debit" To Ledger

                    long accountId = 0;
                    if (data.SHEdCessAccountId > 0)
                    {
                        accountId = data.SHEdCessAccountId;
                    }
                    else
                    {
                        // Same pattern as ST: a missing account falls back to the contra account.
                        accountId = data.ContraAccount.Id;
                    }

                    decimal creditAmount1 = data.SHEdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement,
                       _menuItemId, _transId,
                       rNo,
                       data.DateAsyyyyMMdd,
                       _headerData.Branch.Id,
                       data.Party.Id,
                       accountId,
                       decimal.Zero,
                       data.SHEdCess,
                       data.LineInfo,
                       0,
                       decimal.Zero,
                       creditAmount1
                     );
                    #endregion
                }

                // One row covers both taxes. When VAT is nonzero, only VAT is posted, with its own
                // account or the contra account. CST is used only when VAT is zero. A line with
                // VAT 12 and CST 4 posts a single row of 12.
                if (data.VAT != decimal.Zero || data.CST != decimal.Zero)
                {
                    #region "Tax Debit" To Ledger

                    decimal tax = decimal.Zero;
                    decimal taxInCC = decimal.Zero;
                    long accountId = 0;
                    if (data.VAT != decimal.Zero)
                    {
                        if (data.VATAccountId > 0)
                        {
                            accountId = data.VATAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        tax = data.VAT;
                        taxInCC = data.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                        {
                            accountId = data.CSTAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        tax = data.CST;
                        taxInCC = data.CST * _headerData.ExchangeRate;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement,
                       _menuItemId, _transId,
                       rNo,
                       data.DateAsyyyyMMdd,
                       _headerData.Branch.Id,
                       data.Party.Id,
                       accountId,
                       decimal.Zero,
                       tax,
                       data.LineInfo,
                       0,
                       decimal.Zero,
                       taxInCC
                     );
                    #endregion
                }
            }

            // The round-off covers the gap between the rounded and unrounded sum of Net over all
            // lines.
            decimal roundedTotAmt = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // Sum 100.40 rounds to 100, giving -0.40. Sum 100.60 rounds to 101, giving +0.40. Sum
            // 100.50 rounds to 101, giving +0.50. A zero difference writes no round-off row.
            decimal roundedOffAmount = roundedTotAmt - filterList.Sum(x => x.Net);
            if (roundedOffAmount != decimal.Zero)
            {
                GeneralSettingsRoundoffSettingsData generalSettingsData = LoginUserSession._getGeneralSettingsData;
                // The chosen account is stored on _headerData.RoundoffAccount, so it stays set on
                // the shared header after this method returns. With the setting at 1, it is the
                // configured sales round-off account; otherwise it is the first line's contra
                // account.
                if (generalSettingsData.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = generalSettingsData.SalesRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }
                decimal debitRoundedOffAmount = decimal.Zero;
                decimal creditRoundedOffAmount = decimal.Zero;
                decimal creditAmount = decimal.Zero;
                decimal debitAmount = decimal.Zero;

                #region "Roundoff Amount" To Ledger

                // Debit or credit is picked from the sign of roundedOffAmount.
                if (roundedOffAmount < decimal.Zero)
                {
                    debitRoundedOffAmount = Math.Abs(roundedOffAmount);
                    creditAmount = Math.Abs(debitRoundedOffAmount * _headerData.ExchangeRate);
                }
                else
                {
                    // Only a positive difference reaches this side, so the credit is positive.
                    creditRoundedOffAmount = roundedOffAmount;
                    debitAmount = Math.Abs(creditRoundedOffAmount * _headerData.ExchangeRate);
                }
                // The round-off row uses RNo 1 and the first line's date and party. For a
                // difference of -0.40 at rate 2, the debit argument gets 0.40 and the twelfth
                // argument gets 0.80, while the credit argument and the last argument stay zero. A
                // positive difference fills the credit argument and the last argument instead.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement,
                   _menuItemId, _transId,
                   1,
                   filterList[0].DateAsyyyyMMdd,
                   _headerData.Branch.Id,
                   filterList[0].Party.Id,
                   _headerData.RoundoffAccount.Id,
                   debitRoundedOffAmount,
                   creditRoundedOffAmount,
                   string.Empty,
                   0,
                   creditAmount,
                   debitAmount);
                #endregion

            }

            return ledgerXElement;
        }
        #endregion
        #endregion
    }
}
