/*
 * Builds the LINQ to XML fragments that are saved for two kinds of voucher, and loads edited
 * voucher XML back into the view model. The first kind moves stock between bins; the second moves
 * funds between branches. Every builder reads the shared view-model state (_menuItemId, _transId,
 * _headerData and, for stock, _bodyDataSource). Each returns a fresh root element, so the caller
 * decides how the pieces are combined. The stock-ledger and ledger builders pass their values to
 * VoucherDataHelper instead of building rows themselves. The filling methods go the other way:
 * they walk an edited <Data> tree, write header attributes back into _transId and _headerData, and
 * hand product sections to BodyFillingValuesForPendingsFilling before refreshing the footer.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Xml.Linq;


namespace PrivoLia.ProductionFENTAZAModel
{
    public partial class ProductionFENTAZAInterBranchViewModel
    {
        #region GetHeaderDataXElementForStockTransferBetweenBins
        /// <summary>
        /// Returns a &lt;Header&gt; holding one &lt;HeaderData&gt; row for a stock transfer between
        /// bins. Only the menu item, transaction, date, branch, executive, reference bill, remarks,
        /// currency and exchange-rate values come from the view model. Every other id is written as
        /// 0 and every other text as empty. Unlike the funds header below, LocationId and BinId
        /// stay 0 here, because the locations and bins of a transfer are carried per row.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferBetweenBins()
        {
            XElement headerXEle = new XElement("Header");

            // DueDate and LRDate are stamped with today's date as yyyy-MM-dd when the method runs,
            // not read from _headerData, so rebuilding on another day changes them. A null Branch,
            // Executive, Currency or ExchangeRateType throws NullReferenceException while the
            // attributes are built.
            XElement dataXEle = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.DateAsString),
                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("BranchId", _headerData.Branch.Id),
                                            new XAttribute("LocationId", 0),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", 0),
                                            new XAttribute("ContraAccountId", 0),
                                            new XAttribute("VATAccountId", 0),
                                            new XAttribute("RoundoffAccountId", 0),
                                            new XAttribute("VoucherTypeId", 0),
                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("TaxTypeId", 0),
                                            new XAttribute("PriceListId", 0),
                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("OrderVNoId", 0),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                            new XAttribute("LRNo", 0),
                                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                            new XAttribute("CSTAccountId", 0),
                                            new XAttribute("TaxClassId", 0),
                                            new XAttribute("ServiceTaxAccountId", 0),
                                            new XAttribute("BEDAccountId", 0),
                                            new XAttribute("EdCessAccountId", 0),
                                            new XAttribute("SHEdCessAccountId", 0),
                                            new XAttribute("Broker", string.Empty),
                                            new XAttribute("Waybill", string.Empty),
                                            new XAttribute("Vehicle", string.Empty),
                                            new XAttribute("Driver", string.Empty),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                            new XAttribute("BinId", 0),
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                            );
            headerXEle.Add(dataXEle);

            return headerXEle;
        }
        #endregion GetHeaderDataXElementForBranchRequestVoucher

        #region GetProductsDataXElementForStockTransferBetweenBins
        /// <summary>
        /// Returns a &lt;Products&gt; element with one &lt;ProductsData&gt; row per grid line,
        /// skipping the last entry of _bodyDataSource. Its numbering is positional.
        /// GetStockTransferBetweenBinsDataXElement counts only the rows that pass its product and
        /// quantity filter, so the two RNo sequences agree only when every earlier row passes that
        /// filter.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSTBB()
        {
            XElement bodyXEle = new XElement("Products");

            // RNo is both the XML row number and the value written back onto each row object, so
            // the grid rows carry the same number the XML uses.
            int RNo = 0;
            foreach (ProductionFENTAZAInterBranchBodyDataNew data in _bodyDataSource)
			{
                // The guard stops one row short of the end. With Count 3, RNo becomes 1 and then
                // 2, and the third row fails 2 < 2, so only two rows are emitted. With Count 0 or
                // 1, <Products> comes back empty.
                if (RNo < _bodyDataSource.Count - 1)
                {
                    ++RNo;
                    // This mutates the source rows. The final row is never reached here, so it
                    // keeps whatever RNo it already had.
                    data.RNo = RNo;

                    // Only Product, Unit, Qty, CF, Rate, Gross, Executive and LineInfo come from
                    // the row. All discount, tax, duty and Net fields are written as zero, and the
                    // three free dates and DueDate are today's date. A null Product, Unit or
                    // Executive on any emitted row throws here.
                    XElement dataXEle = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", RNo),
                                            new XAttribute("PendingId", 0),
                                            new XAttribute("ProductId", data.Product.Id),
                                            new XAttribute("ContraAccountId", 0),
                                            new XAttribute("UnitId", data.Unit.Id),
                                            new XAttribute("Qty", data.Qty),
                                            new XAttribute("CF", data.CF),
                                            new XAttribute("FreeUnitId", 0),
                                            new XAttribute("FreeQty", 0),
                                            new XAttribute("FreeCF", 0),
                                            new XAttribute("MRP", 0),
                                            new XAttribute("MRPAmount", 0),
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
                                            new XAttribute("DivisionId", 0),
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
                                            new XAttribute("CustomsDutyRate", Decimal.Zero),
                                            new XAttribute("CustomsDuty", Decimal.Zero),
                                            new XAttribute("AddlDutyRate", Decimal.Zero),
                                            new XAttribute("AddlDuty", Decimal.Zero),
                                            new XAttribute("TypeId", 0),
                                            new XAttribute("SubTypeId", 0),
                                            new XAttribute("StyleId", 0),
                                            new XAttribute("VariantId", 0),
                                            new XAttribute("MarginRate", Decimal.Zero),
                                            new XAttribute("SDiscRate", Decimal.Zero),
                                            new XAttribute("RackId", 0),
                                            new XAttribute("StyleNo", string.Empty),
                                            new XAttribute("UPLUG", 0)
                                            );
                    bodyXEle.Add(dataXEle);
                }
			}
			return bodyXEle;
        }
        #endregion GetProductsDataXElementForStockTransferBetweenBins

        #region GetStockTransferBetweenBinsDataXElement
        /// <summary>
        /// Returns a &lt;StockTransferBetweenBins&gt; element with one row per line that names a
        /// product and a positive quantity. Each row records where the stock comes from and where
        /// it goes. Unlike the products and stock-ledger builders, this one does not drop the last
        /// entry; the filter alone decides.
        /// </summary>
        public XElement GetStockTransferBetweenBinsDataXElement()
        {
            XElement bodyXEle = new XElement("StockTransferBetweenBins");

            // RNo advances only for rows that pass the filter. For rows with product ids 5, 0 and
            // 7, all with positive quantities, the emitted rows get RNo 1 and 2, and the second of
            // them belongs to product 7.
            int RNo = 0;
            foreach (ProductionFENTAZAInterBranchBodyDataNew data in _bodyDataSource)
            {
                if (data.Product.Id > 0L && data.Qty > Decimal.Zero)
                {
                    ++RNo;

                    // StorageBin is the source bin paired with FromLocation, and ToStorageBin is
                    // the destination paired with ToLocation. A null location or bin on a row that
                    // passed the filter throws while the attributes are built.
                    XElement dataXEle = new XElement("StockTransferBetweenBinsData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", RNo),
                                                        new XAttribute("ProductId", data.Product.Id),
                                                        new XAttribute("FromLocationId", data.FromLocation.Id),
                                                        new XAttribute("FromStorageBinId", data.StorageBin.Id),
                                                        new XAttribute("ToLocationId", data.ToLocation.Id),
                                                        new XAttribute("ToStorageBinId", data.ToStorageBin.Id)
                                                    );
                    bodyXEle.Add(dataXEle);
                }
            }

            return bodyXEle;
        }
        #endregion GetStockTransferBetweenBinsDataXElement

        #region GetStockLedgerDataXElementRowWiseForSTBB
        /// <summary>
        /// Returns a &lt;StockLedger&gt; element with two entries per grid line, one for the source
        /// side and one for the destination side. The same one-short guard as the products builder
        /// applies, so the ledger covers exactly the rows that get a &lt;ProductsData&gt; entry.
        /// There is no product or quantity check here.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTBB()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            int seqNo = 0;
            foreach (ProductionFENTAZAInterBranchBodyDataNew data in _bodyDataSource)
            {
                // With Count 3 only the first two rows are processed, and the method yields four
                // entries. Those are seqNo 1 twice and seqNo 2 twice.
                if (seqNo < _bodyDataSource.Count - 1)
                {
                    ++seqNo;
                    // Source-side entry: FromLocation and StorageBin, with QtyInBase passed as the
                    // fourth decimal argument and the first three decimals zero. A new
                    // VoucherDataHelper is created for each call, so no helper state carries
                    // between entries.
                    XElement stockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, seqNo, _headerData.DateAsString, _headerData.Branch.Id, data.FromLocation.Id,
                                                    data.Product.Id, Decimal.Zero, Decimal.Zero, data.QtyInBase, Decimal.Zero, 0, 0, data.StorageBin.Id, 0, string.Empty, 0);
                    stockLedgerXEle.Add(stockLedgerDataXEle);

                    // Destination-side entry: ToLocation and ToStorageBin, with QtyInBase moved
                    // into the first decimal argument. The two entries mirror each other's
                    // argument slots and share the same seqNo, which ties both sides to one grid
                    // row.
                    XElement stockLedgerDataXEle2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, seqNo, _headerData.DateAsString, _headerData.Branch.Id, data.ToLocation.Id,
                                                    data.Product.Id, data.QtyInBase, Decimal.Zero, Decimal.Zero, Decimal.Zero, 0, 0, data.ToStorageBin.Id, 0, string.Empty, 0);
                    stockLedgerXEle.Add(stockLedgerDataXEle2);
                }
            }

            return stockLedgerXEle;
        }
        #endregion GetStockLedgerDataXElementRowWiseForSTBB

        #region GetHeaderDataXElementForFundsReceivedFromBranch
        /// <summary>
        /// Returns the &lt;Header&gt; for a funds voucher between branches. It follows the same
        /// attribute layout as the stock-transfer header but fills the location, division, cost
        /// centre, storage bin and the transferred-to branch from _headerData. DueDate and LRDate
        /// are still today's date.
        /// </summary>
        public XElement GetHeaderDataXElementForFundsReceivedFromBranch()
        {
            XElement headerXEle = new XElement("Header");

            // TaxTypeId carries _headerData.BranchTransfered.Id rather than a tax type.
            // HeaderFillingValues reads TaxTypeId back into Branch and BranchId into
            // BranchTransfered, so a header written here and loaded there has its two branches
            // exchanged.
            XElement dataXEle = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.DateAsString),
                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("BranchId", _headerData.Branch.Id),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", 0),
                                            new XAttribute("ContraAccountId", 0),
                                            new XAttribute("VATAccountId", 0),
                                            new XAttribute("RoundoffAccountId", 0),
                                            new XAttribute("VoucherTypeId", 0),
                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("TaxTypeId", _headerData.BranchTransfered.Id),
                                            new XAttribute("PriceListId", 0),
                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("OrderVNoId", 0),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                            new XAttribute("LRNo", 0),
                                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                            new XAttribute("CSTAccountId", 0),
                                            new XAttribute("TaxClassId", 0),
                                            new XAttribute("ServiceTaxAccountId", 0),
                                            new XAttribute("BEDAccountId", 0),
                                            new XAttribute("EdCessAccountId", 0),
                                            new XAttribute("SHEdCessAccountId", 0),
                                            new XAttribute("Broker", string.Empty),
                                            new XAttribute("Waybill", string.Empty),
                                            new XAttribute("Vehicle", string.Empty),
                                            new XAttribute("Driver", string.Empty),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                            );
            headerXEle.Add(dataXEle);

            return headerXEle;
        }
        #endregion GetHeaderDataXElementForFundsReceivedFromBranch



        #region GetPendingSetoffDataXElementForFundsTransfers
        /// <summary>
        /// Returns a &lt;PendingSetoff&gt; element holding at most one row. That row sets the whole
        /// header Amount against the pending entry named by _headerData.PendingId.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForFundsTransfers()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");
            // Both conditions must hold, or the element comes back empty. For example, PendingId
            // 12 with Amount 0, or PendingId 0 with Amount 500, both yield an empty
            // <PendingSetoff/>.
            if (_headerData.PendingId > 0 && _headerData.Amount > Decimal.Zero)
            {
                // RNo is fixed at 0 because the setoff belongs to the header, not to a grid row.
                // The value is the full Amount, never a partial one.
                XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", _headerData.PendingId),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", 0),
                                                    new XAttribute("PendingSetoffValue", _headerData.Amount));
                pendingSetoffXEle.Add(pendingSetoffDataXEle);
            }
            return pendingSetoffXEle;
        }
        #endregion GetPendingSetoffDataXElementForFundsTransfers

        #region GetLedgerDataXElementRowWiseForDebit
        /// <summary>
        /// Builds the debit side of a funds transfer as a fresh &lt;Ledger&gt; element. The element
        /// is passed to VoucherDataHelper.AddLedgerDataXElement and returned afterwards, so the
        /// result holds whatever that call attaches. The row number is fixed at 1.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForDebit()
        {
            XElement ledgerXEle = new XElement("Ledger");
            // The counterpart branch is BranchTransfered. Amount goes into the first amount
            // argument and AmountInCC into the first of the last two, and the paired slots are
            // zero. The credit builder fills the opposite slots.
            new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.BranchTransfered.Id,
                _headerData.Account.Id, _headerData.Amount, Decimal.Zero, _headerData.LineInfo, 0, _headerData.AmountInCC, Decimal.Zero);

            return ledgerXEle;
        }
        #endregion GetLedgerDataXElementRowWiseForDebit

        #region GetLedgerDataXElementRowWiseForCredit
        /// <summary>
        /// Builds the credit side the same way as the debit builder, using BranchRequested instead
        /// of BranchTransfered as the counterpart branch.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForCredit()
        {
            XElement ledgerXEle = new XElement("Ledger");
            // Amount and AmountInCC move into the second slot of each pair, mirroring the debit
            // builder, with the same account and row number 1.
            new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.BranchRequested.Id,
                _headerData.Account.Id, Decimal.Zero, _headerData.Amount, _headerData.LineInfo, 0, Decimal.Zero, _headerData.AmountInCC);

            return ledgerXEle;
        }
        #endregion GetLedgerDataXElementRowWiseForCredit




        #region FillingValuesForServerSRB
        //For Server VGM Only
        public void FillingValuesForServerSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // combinedXEle is shared by every data row in editedDataXEle and is never returned.
            // Its only use is as an argument to BodyFillingValuesForPendingsFilling, so what that
            // method sees is whatever Pending and Voucher sections have been added up to that
            // point, including those from earlier rows.
            XElement combinedXEle = new XElement("Data");

            // Here we selected multiple lines from GridView and made in one consilated <Data> element.
            // Because we need to change the order of extracted <Data> elements from editedDataXEle.
            //Order should be <Header>...</Header> <Pending>...</Pending> <Voucher>...</Voucher> <Products>...</Products>
            foreach (XElement masterXEle in editedDataXEle.Elements())
            {
                foreach (XElement dataXEle in masterXEle.Elements())
                {
                    // VoucherNo must contain a space. A value such as "ABC 42" gives VS "ABC" and
                    // VN "42", tokens after the second are ignored, and a value with no space
                    // throws IndexOutOfRangeException when parseVN[1] is read. A missing VoucherNo
                    // attribute throws NullReferenceException.
                    string[] parseVN = dataXEle.Attribute("VoucherNo").Value.Split(' ');

                    XElement voucherXEle = new XElement("Voucher", new XElement("VoucherData",
                                                                            new XAttribute("VS", parseVN[0]),
                                                                            new XAttribute("VN", parseVN[1])));

                    foreach (XElement editedSectionXEle in dataXEle.Elements())
                    {
                        // Sections are handled in the order they appear. A Pending section has to
                        // come before its Products section in the same row for its Pending and
                        // Voucher entries to be in combinedXEle when the body method runs.
                        string sectionName = editedSectionXEle.Name.ToString();
                        
                        if (sectionName == "Header")
                        {
                            // The header is written into the view model only when requiredClear is
                            // set. It is never added to combinedXEle on this path, unlike the
                            // client path.
                            if (requiredClear)
                            {
                                HeaderFillingValues(editedSectionXEle, editMode);
                            }
                        }
                        else if (sectionName == "Pending")
                        {
                            if (editedSectionXEle != null)
                            {
                                // The section already belongs to editedDataXEle, so LINQ to XML
                                // adds a copy, and the source tree is left unchanged. The Voucher
                                // built from this row's VoucherNo is placed right after the
                                // Pending section it belongs to.
                                combinedXEle.Add(editedSectionXEle);
                                combinedXEle.Add(voucherXEle);
                            }
                        }
                        else if (sectionName == "Products")
                        {
                            // The body is filled against everything gathered so far, and the
                            // footer is recalculated after each Products section. With several
                            // data rows, the footer reflects the rows loaded up to that point.
                            BodyFillingValuesForPendingsFilling(editedSectionXEle, combinedXEle, requiredClear);
                            UpdateFooterData();
                        }
                    }
                }
            }
        }
        #endregion FillingValuesForServerSRB

        #region FillingValuesForClientSystems
        //For Client VGM Only
        public void FillingValuesForClientSystems(XElement editedDataXEle, bool requiredClear, bool editMode)
        {

            // Same gathering as the server variant, but editedDataXEle's direct children are the
            // sections themselves. The Voucher section arrives ready-made instead of being built
            // from a VoucherNo attribute.
            XElement combinedXEle = new XElement("Data");
            
            // Here we selected multiple lines from GridView and made in one consilated <Data> element.
            // Because we need to change the order of extracted <Data> elements from editedDataXEle.
            //Order should be <Header>...</Header> <Pending>...</Pending> <Voucher>...</Voucher> <Products>...</Products>
            foreach (XElement editedSectionXEle in editedDataXEle.Elements())
            {
                // Each section is appended as it is met, so for
                // BodyFillingValuesForPendingsFilling to see them, Header, Pending and Voucher
                // must come before Products in the input.
                string sectionName = editedSectionXEle.Name.ToString();
                if (sectionName == "Header")
                {
                    if (requiredClear)
                    {
                        // On this path the header is only copied into combinedXEle when
                        // requiredClear is set. HeaderFillingValues is not called, so _transId and
                        // _headerData are not touched here.
                        combinedXEle.Add(editedSectionXEle);
                    }
                }
                else if (sectionName == "Pending")
                {
                    if (editedSectionXEle != null)
                    {
                        combinedXEle.Add(editedSectionXEle);
                    }
                }
                else if (sectionName == "Voucher")
                {
                    // The Voucher section is copied unconditionally, since its parent is
                    // editedDataXEle, so the original stays in place.
                    combinedXEle.Add(editedSectionXEle);
                }
                else if (sectionName == "Products")
                {
                    // As in the server variant, the footer is recalculated after each Products
                    // section is filled.
                    BodyFillingValuesForPendingsFilling(editedSectionXEle, combinedXEle, requiredClear);
                    UpdateFooterData();
                }
            }
        }
        #endregion FillingValuesForClientSystems



        #region HeaderFillingValues
        /// <summary>
        /// Writes one header's attributes into _transId and _headerData. When the header holds
        /// several rows, each row overwrites the previous one, so the last row wins.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                // In edit mode the saved transaction id and voucher date are kept. Otherwise
                // _transId is reset to 0 and the date becomes the current time, so the same data
                // is loaded as a new voucher.
                if (editMode)
                {
                    // Convert.ToInt64 and Convert.ToDateTime parse with the current culture; the
                    // yyyy-MM-dd dates written by the builders above parse under common cultures.
                    // A missing TransId or Date attribute throws NullReferenceException.
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // TaxTypeId feeds Branch and BranchId feeds BranchTransfered, the reverse of how
                // GetHeaderDataXElementForFundsReceivedFromBranch writes them. The ids are passed
                // on as the raw attribute strings.
                _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("TaxTypeId").Value);
                _headerData.BranchTransfered = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);

                _headerData.Location = lh.GetCommonMstData(dataXEle.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetCommonMstData(dataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(dataXEle.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal uses the current culture, so a decimal separator that differs
                // from the one written by the builder fails to parse or is read differently.
                _headerData.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);

                _headerData.TaxClass = lh.GetCommonMstData(dataXEle.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(dataXEle.Attribute("PriceListId").Value);

                _headerData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);

                _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;

                // RefBillNo, RefBillDate and Remarks are required, like the ids above, and a
                // missing one throws NullReferenceException. LRNo and LRDate below are optional,
                // and when they are absent _headerData keeps its previous values.
                _headerData.RefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                if (dataXEle.Attribute("LRNo") != null)
                {
                    // The builders above write LRNo as the number 0, so a header round-tripped
                    // through them loads LRNo as the string "0".
                    _headerData.LRNo = dataXEle.Attribute("LRNo").Value;
                }
                if (dataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(dataXEle.Attribute("LRDate").Value);
                }
                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;

            }
        }
        #endregion HeaderFillingValues
    }


}
